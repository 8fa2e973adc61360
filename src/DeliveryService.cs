/*
 * Builds encrypted JSON requests that identify the app and device, and asks a delivery server what
 * to hand out. RequestDelivery runs a coroutine on the GameManager that posts a DeliveryPostData
 * as the form field "data". The coroutine reads the reply by its first character. An error or '*'
 * gives the callback null. '#' carries URL-style parameters that open a mail composer. Anything
 * else is decrypted JSON turned into a Deliveryman.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public class PostData
{
    public string UserID;
    public string UniqueID;
    public string AppID = Properties.BundleID;
    public string Service;

    public PostData()
    {
        // Every payload reads the unique ID here, before a derived constructor sets its own
        // fields.
        UniqueID = Native.GetUniqueID();
    }
}

public class DeliveryPostData : PostData
{
    public string RequestDate;

    public DeliveryPostData() : base()
    {
        RequestDate = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

        Service = Services.Delivery;
    }
}

public class Services
{
    public const string Ranking = "ranking";
    public const string PurchaseHistory = "purchase_history";
    public const string Delivery = "delivery";
}

public class Command
{
    public CommandType Type;
    public Dictionary<string, string> Parameters;
}

public class Deliveryman
{
    public string[] Items;
}

[System.Serializable]
public class DeliveryService
{
    public string MailSubject = "MailSubject";
    public string MailBody = "MailBody";

    public string CreateMailBody(string uid)
    {
        // When TryFormat yields null, the bare ID is used as the body.
        return Localize.TryFormat(MailBody, uid) ?? uid;
    }

    public string CreateMailSubject()
    {
        return Localize.TryFormat(MailSubject) ?? "Contact";
    }

    public void RequestDelivery(System.Action<Deliveryman> callback)
    {
        Singleton<GameManager>.Instance.StartCoroutine(RequestDeliveryCoroutine(callback));
    }

    IEnumerator RequestDeliveryCoroutine(System.Action<Deliveryman> callback)
    {
        WWWForm form = new WWWForm();
        DeliveryPostData data = new DeliveryPostData();
        form.AddField("data", JsonMapper.ToJson(data).Encrypt());
        
        WWW request = new WWW("http://delivery.example", form);
        yield return request;

        // With a null callback the reply is never read.
        if (request.isDone && callback != null)
        {
            // A failed request is answered like a "*" reply, with no deliveryman.
            if (!string.IsNullOrEmpty(request.error) || request.text.StartsWith("*"))
            {
                callback(null);
            }
            else if (request.text.StartsWith("#"))
            {
                // This branch does not invoke the callback; the address, cc and bcc come from the
                // reply's parameters.
                Dictionary<string, string> parameters = CommonMethod.GetURLParameter(request.text);
                Native.MailTo(parameters.GetValue("address"), parameters.GetValue("cc"), parameters.GetValue("bcc"),
                CreateMailSubject(), CreateMailBody(Native.GetUniqueID()));
            }
            else
                callback(JsonMapper.ToObject<Deliveryman>(request.text.Decrypt()));
        }
    }
}
