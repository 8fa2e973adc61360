/*
 * A purchase record payload. It stamps the local purchase time, reads the device model and
 * manufacturer from Native and tags the service as purchase_history. Product is left for the
 * caller to set.
 */
using UnityEngine;
using System;

public class PurchaseHistoryPostData : PostData
{
    public string PurchaseDate;
    public string Product;
    public string Model;
    public string Manufacturer;

    public PurchaseHistoryPostData() : base()
    {
        PurchaseDate = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
        Model = Native.GetModel();
        Manufacturer = Native.GetManufacturer();
        Service = Services.PurchaseHistory;
    }
}
