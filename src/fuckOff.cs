/*
 * Draws an upgrade level as a row of up to eight pip images. The first lvlSusla slots get gradeOn,
 * the rest up to maxLvl get gradeOff, and slots past maxLvl become transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class fuckOff : MonoBehaviour
{
    public Image[] upgradeI;
    public int lvlSusla;
    public Sprite gradeOn;
    public Sprite gradeOff;
    public int maxLvl = 8;

    void Update()
    {
        int slot = 0;
        while (slot < lvlSusla && slot < maxLvl)
        {
            upgradeI[slot].sprite = gradeOn;
            upgradeI[slot].color = Color.white;
            slot++;
        }
        while (slot < maxLvl)
        {
            upgradeI[slot].sprite = gradeOff;
            upgradeI[slot].color = Color.white;
            slot++;
        }
        // For example, with lvlSusla 3 and maxLvl 5, slots 0 to 2 are on, 3 and 4 are off, and 5
        // to 7 are hidden. upgradeI needs at least eight entries.
        while (slot < 8)
        {
            upgradeI[slot].sprite = null;
            upgradeI[slot].color = new Color(1, 1, 1, 0);
            slot++;
        }
    }
}
