using UnityEngine;

/// <summary>
/// In-game truck shop. truckShop holds one entry per truck, in GControler.truckChanger order, and i
/// is the truck on show.
/// </summary>
public class truckShopManager : MonoBehaviour {
	[System.Serializable]
	public struct ShopTruck{
		public int Price;
	}
	public ShopTruck[] truckShop;
	public int i;

	// The shop's arrow buttons pass 1 for the next truck and -1 for the previous one.
	public void ShowTruck(int step){
		i = (i + step + truckShop.Length) % truckShop.Length;
	}
}
