/*
 * Routes device services through one Java class that is created in the static constructor. Most
 * public methods forward to a private counterpart, and most of those call a static method of that
 * class by name. OpenURL and the store page go through Unity's Application instead. Encrypt and
 * Decrypt run locally with DES and Base64 and touch no native code, and the unique ID is cached
 * once a non-empty answer arrives.
 */
using UnityEngine;

using System;
using System.Text;
using System.IO.Compression;
using System.Security.Cryptography;

public static class Native
{
    #region 🔹Type

    #endregion

    #region 🔹PublicField
    /// <summary>
    /// The UTF-8 bytes of this constant become the DES key. DES takes exactly an 8-byte key, so a
    /// value of any other byte length makes the Key assignment throw.
    /// </summary>
    private const string TRIPLEDES_KEY = "CHANGEME";
    #endregion

    #region 🔹PublicMethod
    /// <summary>
    /// スタティックコンストラクタ
    /// </summary>
    static Native()
    {
        // Created once, before the first use of any member. Every later native call goes to static
        // methods of this Java class, so each method name passed to CallStatic must match a method
        // on it.
        androidNative = new AndroidJavaClass("jp.edges.skeleton.util.Native");
    }

    /// <summary>
    /// 暗号化
    /// </summary>
    /// <returns></returns>
    public static string Encrypt(string text)
    {
        return PrivateEncrypt(text);
    }

    /// <summary>
    /// 暗号化解除
    /// </summary>
    /// <returns></returns>
    public static string Decrypt(string text)
    {
        // Expects Base64 text produced by Encrypt with the same key.
        return PrivateDecrypt(text);
    }


    /// <summary>
    /// インジケータ表示
    /// </summary>
    public static void ShowIndicator()
    {
        PrivateShowIndicator();
    }

    /// <summary>
    /// インジケータ非表示
    /// </summary>
    public static void HideIndicator()
    {
        PrivateHideIndicator();
    }


    /// <summary>
    /// 課金処理
    /// </summary>
    public static void RequestPurchase(string key)
    {
        PrivateRequestPurchase(key);
    }

    /// <summary>
    /// 画面表示時に使います
    /// </summary>
    /// <param name="page"></param>
    public static void TrackPageView(string page)
    {
        PrivateTrackPageView(page);
    }

    /// <summary>
    /// URLを開く
    /// </summary>
    public static void OpenURL(string url)
    {
        PrivateOpenURL(url);
    }


    /// <summary>
    /// アプリケーション起動した時間を取得
    /// </summary>
    public static DateTime GetApplicationBootTime()
    {
        return PrivateGetApplicationBootTime();
    }

    /// <summary>
    /// 終了
    /// </summary>
    public static void ApplicationQuit()
    {
        PrivateApplicationQuit();
    }


    /// <summary>
    /// AdMobの表示・非表示を行う
    /// </summary>
    /// <param name="visibility">true = 表示, false = 非表示</param>
    public static void SetAdmobVisibility(bool visibility)
    {
        PrivateSetAdmobVisibility(visibility);
    }


    /// <summary>
    /// 端末識別情報を取得する
    /// </summary>
    public static string GetUniqueID()
    {
        return PrivateGetUniqueID();
    }

    /// <summary>
    /// Modelを取得する
    /// </summary>
    public static string GetModel()
    {
        return PrivateGetModel();
    }
    /// <summary>
    /// 製造メーカーを取得する
    /// </summary>
    public static string GetManufacturer()
    {
        return PrivateGetManufacturer();
    }

    /// <summary>
    /// アプリのバンドルIDを取得する
    /// </summary>
    public static string GetBundleID()
    {
        return PrivateGetBundleID();
    }

    /// <summary>
    /// アプリのバージョンを取得する
    /// </summary>
    public static string GetVersion()
    {
        return PrivateGetVersion();
    }


    /// <summary>
    /// メールアプリを開く
    /// </summary>
    /// <param name="address">宛先アドレス</param>
    /// <param name="cc">CC</param>
    /// <param name="bcc">BCC</param>
    /// <param name="subject">件名</param>
    /// <param name="body">本文</param>
    public static void MailTo(string address, string cc, string bcc, string subject, string body)
    {
        PrivateMailTo(address, cc, bcc, subject, body);
    }

    public static bool CheckInstallPackage(string pacakg_name)
    {
        return PrivateCheckInstallPackage(pacakg_name);
    }

    /// <summary>
    /// ネットワーク接続の有無
    /// </summary>
    public static bool IsConnectedNetwork()
    {
        return PrivateIsConnectedNetwork();
    }

    /// <summary>
    /// プッシュ通知の登録ID
    /// </summary>
    public static void RequestRegistrationId()
    {
        PrivateRequestRegistrationId();
    }

    /// <summary>
    /// 商品取得(JSON形式)
    /// </summary>
    public static String RequestPurchaseProductPrice(string key)
    {
        return PrivateRequestPurchaseProductPrice(key);
    }

    /// <summary>
    /// App一覧に移動
    /// </summary>
    public static void ShowEDGESApps()
    {
        // Opens a fixed store page through Unity and does not use the Java class.
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio");
    }

    /// <summary>
    /// ローカル通知
    /// </summary>
    public static void RegistNotification(int second, string title, string content)
    {
        PrivateRegistNotification(second, title, content);
    }

    /// <summary>
    /// アドモブのインタースティシャルを表示する
    /// </summary>
    public static void DisplayInterstitial()
    {
        PrivateDisplayInterstitial();
    }

    /// <summary>
    /// ムービーが終了した時に送信
    /// </summary>
    public static void OnMovieCompleted()
    {
        PrivateOnMovieCompleted();
        // Once the Java side has been told the movie ended, the screen is forced back to portrait.
        Screen.orientation = ScreenOrientation.Portrait;
    }
    #endregion

    #region 🔹PrivateField
    /// <summary>
    /// Holds the device ID after the first non-empty answer reaches GetUniqueID.
    /// </summary>
    private static string UniqueID;
    /// <summary>
    /// Set only in the static constructor and shared by every native call.
    /// </summary>
    private static AndroidJavaClass androidNative;
    #endregion

    #region 🔹PrivateMethod
    /// <summary>
    /// 暗号化
    /// </summary>
    /// <returns></returns>
    private static string PrivateEncrypt(string text)
    {
        // Builds a new single-DES provider for each call, in ECB mode with PKCS7 padding, and
        // returns the cipher bytes as Base64. For example, a 5-byte text pads to one 8-byte block
        // and encodes as 12 characters.
        var des = new DESCryptoServiceProvider();
        des.Key = Encoding.UTF8.GetBytes(TRIPLEDES_KEY);
        des.Mode = CipherMode.ECB;
        des.Padding = PaddingMode.PKCS7;

        var dn = des.CreateEncryptor();
        var bytes = Encoding.UTF8.GetBytes(text);
        return Convert.ToBase64String(dn.TransformFinalBlock(bytes, 0, bytes.Length));
    }

    /// <summary>
    /// 暗号化解除
    /// </summary>
    /// <returns></returns>
    private static string PrivateDecrypt(string text)
    {
        var des = new DESCryptoServiceProvider();
        des.Key = Encoding.UTF8.GetBytes(TRIPLEDES_KEY);
        des.Mode = CipherMode.ECB;
        des.Padding = PaddingMode.PKCS7;

        var dn = des.CreateDecryptor();
        var bytes = Convert.FromBase64String(text);
        // Decryption needs the same key, mode and padding as encryption. Text that is not valid
        // Base64 throws FormatException, and any NUL characters are removed from the decrypted
        // string.
        return Encoding.UTF8.GetString(dn.TransformFinalBlock(bytes, 0, bytes.Length)).Replace("\0", string.Empty);
    }

    private static void PrivateShowIndicator()
    {
    }

    private static void PrivateHideIndicator()
    {
    }

    /// <summary>
    /// This and the wrappers below pass their arguments in order to a Java static method, so the
    /// string method names are the contract with the Java side.
    /// </summary>
    private static void PrivateRequestPurchase(string key)
    {
        androidNative.CallStatic("requestPurchase", key);
    }

    private static void PrivateTrackPageView(string page)
    {
        androidNative.CallStatic("trackPageView", page);
    }

    private static void PrivateGoReview()
    {
        androidNative.CallStatic("goReview");
    }

    private static void PrivateGoDeveloperSite()
    {
        androidNative.CallStatic("goDeveloperSite");
    }

    private static void PrivateOpenURL(string url)
    {
        // URLs open through Unity rather than through the Java class.
        Application.OpenURL(url);
    }

    private static bool PrivateGetScreenLockMode()
    {
        return androidNative.CallStatic<bool>("getScreenLockMode");
    }

    private static void PrivateSetScreenLockMode(bool flag)
    {
        androidNative.CallStatic("setScreenLockMode", flag);
    }

    private static DateTime PrivateGetApplicationBootTime()
    {
        // A null or empty answer and an unparseable one both give DateTime.MinValue, because
        // TryParse leaves its out value at the default when it fails. Parsing follows the current
        // culture.
        var bootTime = androidNative.CallStatic<string>("getApplicationBootTime");
        if (!string.IsNullOrEmpty(bootTime))
        {
            DateTime date = DateTime.MinValue;
            DateTime.TryParse(bootTime, out date);
            return date;
        }
        else
        {
            return DateTime.MinValue;
        }
    }

    private static void PrivateApplicationQuit()
    {
        androidNative.CallStatic("applicationQuit");
    }

    private static void PrivateSetAdmobVisibility(bool visibility)
    {
        androidNative.CallStatic("setAdmobVisibility", visibility);
    }

    private static string PrivateGetUniqueID()
    {
        // Concatenating with an empty string turns a null answer into an empty one. That leaves
        // the cache empty, so the next call asks the Java side again.
        if (string.IsNullOrEmpty(UniqueID))
        {
            UniqueID = string.Empty + androidNative.CallStatic<string>("getUniqueID");
        }
        return UniqueID;
    }

    private static string PrivateGetBundleID()
    {
        return androidNative.CallStatic<string>("getBundleID");
    }

    private static string PrivateGetModel()
    {
        return androidNative.CallStatic<string>("getModel");
    }

    private static string PrivateGetManufacturer()
    {
        return androidNative.CallStatic<string>("getManufacturer");
    }

    private static string PrivateGetVersion()
    {
        return androidNative.CallStatic<string>("getAppVersion");
    }

    private static void PrivateMailTo(string address, string cc, string bcc, string subject, string body)
    {
        androidNative.CallStatic("mailTo", address, cc, bcc, subject, body);
    }

    private static bool PrivateCheckInstallPackage(string pacakg_name)
    {
        return androidNative.CallStatic<bool>("checkInstallPackage", pacakg_name);
    }

    private static bool PrivateIsConnectedNetwork()
    {
        // The result is whatever the Java isConnected method reports; nothing is checked on the C#
        // side.
        return androidNative.CallStatic<bool>("isConnected");
    }

    private static void PrivateRequestRegistrationId()
    {
        androidNative.CallStatic("requestRegistrationId");
    }

    public static String PrivateRequestPurchaseProductPrice(string key)
    {
        return androidNative.CallStatic<String>("requestPurchaseProductPrice", key);
    }

    public static void PrivateRegistNotification(int second, string title, string content)
    {
        // The delay in seconds, the title and the content reach the Java requestNotification
        // method in that order.
        androidNative.CallStatic("requestNotification", second, title, content);
    }

    public static void PrivateDisplayInterstitial()
    {
        androidNative.CallStatic("displayInterstitial");
    }

    public static void PrivateOnMovieCompleted()
    {
        androidNative.CallStatic("onMovieCompleted");
    }

    #endregion
}
