/*
 * Runs a scrolling minimap. The background is shifted each frame to keep the player at a fixed
 * point, and the player mark is turned by the truck's yaw. Each registered world object gets a
 * marker placed by the same linear mapping: world x and z are scaled by Kx and Ky, then offset by
 * Dx and Dy. A marker that lies too far from the player is pinned to the edge of a radar circle.
 */
using System.Collections.Generic;
using UnityEngine;

public class Map : MonoBehaviour {
    /// <summary>
    /// Filled by Instance on first access and reused afterwards.
    /// </summary>
    static Map _instance;
    public float Kx, Ky, Dx, Dy, RadarSqrRadius, CircleRadarRadius;
    public Transform Player;
    public RectTransform PlayersMark, BackGround;
    [Header("Prefab")]
    public GameObject objOnMap;
    [Header("Objects")]
    public List<ObjectOnTheMap> objectsOnTheMap;
    ObjectOnTheMap objectOnTheMap;
    /// <summary>
    /// Loop counter shared by Remove and Update.
    /// </summary>
    int i;

    [System.Serializable] public class ObjectOnTheMap {
        public GameObject WorldGO, MapGO;
        public Transform WorldTr;
        public RectTransform MapTr;
    }

    public static Map Instance {
        get {
            if (_instance == null) _instance = FindObjectOfType<Map>();
            return _instance;
        }
    }

    /// <summary>
    /// The marker is a copy of objOnMap showing the sprite, parented under BackGround so it scrolls
    /// with the map.
    /// </summary>
    public void AddNew(GameObject _worldGO, Sprite _sprite) {
        ObjectOnTheMap o = new ObjectOnTheMap();
        o.WorldGO = _worldGO;
        o.WorldTr = _worldGO.transform;
        o.MapGO = Instantiate(objOnMap);
        o.MapTr = o.MapGO.GetComponent<RectTransform>();
        o.MapGO.GetComponent<UnityEngine.UI.Image>().sprite = _sprite;
        o.MapTr.SetParent(BackGround.transform);
        // Once registered, the marker is repositioned by every Update until Remove takes it out.
        objectsOnTheMap.Add(o);
    }

    public void Remove(GameObject _worldGO) {
        for (i = 0; i < objectsOnTheMap.Count; i++) if (objectsOnTheMap[i].WorldGO == _worldGO) {
                Destroy(objectsOnTheMap[i].MapGO);
                objectsOnTheMap.RemoveAt(i);
                // Pushes the counter past the end so the loop stops after the first match. Only
                // one marker is removed per call, and a GameObject with no marker is a no-op.
                i = objectsOnTheMap.Count + 10;
            }
    }

    void Start() {
        // Update reads Player every frame, so it must be assigned here before the first Update
        // runs.
        Player = GControler.Instance.truckChanger[GControler.Instance.idTruck].GetComponent<Transform>();
    }

    void Update() {
        BackGround.anchoredPosition = new Vector2(Player.position.x * -Kx - Dx, Player.position.z * -Ky - Dy);
        PlayersMark.eulerAngles = new Vector3(0, 0, -Player.eulerAngles.y);

        for (i = 0; i < objectsOnTheMap.Count; i++) {
            objectOnTheMap = objectsOnTheMap[i];
            objectOnTheMap.MapTr.anchoredPosition = new Vector2(objectOnTheMap.WorldTr.position.x * Kx + Dx, objectOnTheMap.WorldTr.position.z * Ky + Dy);

            // The background offset plus the marker position is the marker's offset from the
            // player, with Dx and Dy cancelling out. For example, with Kx=Ky=2, the player at
            // (0,0) and an object at (30,40), the sum is (60,80) and its squared length is 10000.
            // If that exceeds RadarSqrRadius, the marker moves to CircleRadarRadius along that
            // direction.
            if (Vector3.SqrMagnitude(BackGround.anchoredPosition + objectOnTheMap.MapTr.anchoredPosition) > RadarSqrRadius) {
                objectOnTheMap.MapTr.anchoredPosition = -BackGround.anchoredPosition + CircleRadarRadius * (BackGround.anchoredPosition + objectOnTheMap.MapTr.anchoredPosition).normalized;
            }
        }
    }
}
