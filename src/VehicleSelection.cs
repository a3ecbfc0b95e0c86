/*
 * Handles buying in the garage. A buy button's call stores the chosen vehicle or colour index and
 * opens the purchasing pop-up. The pop-up is told whether current cash covers the price and
 * whether a vehicle is being bought. PurchaseActiveVehicle or PurchaseActiveColor then charges the
 * price at the stored index and sets its Vehicle_ or Color_ key to 1. A bought vehicle also
 * becomes the selected one.
 */
using UnityEngine;

public class VehicleSelection : MonoBehaviour
{
    public GameObject carsPanel;
    public PurchasingPopUp purchasingPopUp;
    public int[] vehiclePrices;
    public int[] colorPrices;
    int activeVehicle;
    int activeColor;

    public void VehicleBuyBtnClicked(int val)
    {
        activeVehicle = val;
        ShowPurchasingPopUp(vehiclePrices[val], true);
    }

    public void ColorBuyBtnClicked(int val)
    {
        activeColor = val;
        ShowPurchasingPopUp(colorPrices[val], false);
    }

    void ShowPurchasingPopUp(int price, bool isVehicle)
    {
        purchasingPopUp.isPurchase = Constants.GetTotalCash() >= price;
        purchasingPopUp.PurchasingType = isVehicle;
        purchasingPopUp.gameObject.SetActive(true);
    }

    public void PurchaseActiveVehicle()
    {
        Constants.ConsumeTotalCash(vehiclePrices[activeVehicle]);
        PlayerPrefs.SetInt("Vehicle_" + activeVehicle, 1);
        PlayerPrefs.SetInt("SelectedVehicle", activeVehicle);
        print("vehicle purchased " + activeVehicle);
    }

    public void PurchaseActiveColor()
    {
        Constants.ConsumeTotalCash(colorPrices[activeColor]);
        PlayerPrefs.SetInt("Color_" + activeColor, 1);
        print("color purchased " + activeColor);
    }
}
