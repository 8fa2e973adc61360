/// <summary>
/// シェア機能Plugin:API
/// </summary>
using UnityEngine;


//---------------------------------
/// <summary>
/// シェア機能SNSclass
/// </summary>
//---------------------------------
public partial class ShareService
{
	/// Singleton instance (ShareService)
	private static ShareService m_instance;

	// labraryのリンク化
	private static AndroidJavaClass androidNative;

	// labrary main class name
	const string mPackageClassName = "jp.edges.skeleton.services.social.Share";

	// staticで初期化
	static ShareService()
	{
		// The static constructor runs once, before the first use of any static member, so every
		// call below goes to this Java class. Its name must match the class inside the Android
		// plugin, or creating the AndroidJavaClass fails.
		androidNative = new AndroidJavaClass(mPackageClassName);
	}

	/// <summary>
	/// Return singleton instance
	/// </summary>
	public static ShareService Instance
	{
		get
		{
			// The instance is created lazily on first access, and nothing guards it against
			// concurrent access. Callers are expected to use it from the Unity main thread.
			if(m_instance == null) 
			{
				//インスタンス作成
				m_instance = new ShareService();
			}

			return m_instance;
		}
	}


//-- public
	//-----------------------------
	/// <summary>
	/// ストアでシェア
	/// </summary>
	/// <param name="review_url">レビューするURL文字列</param>
	//-----------------------------
	public void ShareToStore(string review_url){
	    // This overload passes only the URL on, and the Android call below receives no arguments.
	    PartialShareToStore(review_url);
	}

	//-----------------------------
	/// <summary>
	/// ストアでシェア
	/// </summary>
	/// <param name="review_url">レビューするURL文字列</param>
	//-----------------------------
	public void ShareToStore(string title, string content, string review_url){
	    // Title and content reach Java, but review_url is dropped on the way.
	    PartialShareToStore(title, content, review_url);
	}

	//-----------------------------
	/// <summary>
	/// Facebookでシェア
	/// </summary>
	/// <param name="link_url">レビューするURL文字列</param>
	/// <param name="title">シェアする記事title</param>
	/// <param name="description">シェアする記事内容文</param>
	/// <param name="picture_url">シェアするレビューするURL文字列</param>
	//-----------------------------
	public void ShareToFacebook(string link_url, string title, string description, string picture_url){
		// The partial method this calls has an empty body, so Facebook sharing currently does
		// nothing.
		PartialShareToFacebook(link_url, title, description, picture_url);
	}

	//-----------------------------
	/// <summary>
	/// Twitterでシェア
	/// </summary>
	/// <param name="message">シェアする記事内容文</param>
	//-----------------------------
	public void ShareToTwitter(string message){
		PartialShareToTwitter(message);
	}
	
	//-----------------------------
	/// <summary>
	/// Lineでシェア
	/// </summary>
	/// <param name="message">シェアする記事内容文</param>
	//-----------------------------
	public void ShareToLine(string message){
		PartialShareToLine(message);
	}

	//-----------------------------
	/// <summary>
	/// WatsApp
	/// </summary>
	/// <param name="message">シェアする記事内容文</param>
	//-----------------------------
	public void ShareToWhatsApp(string message){
		PartialShareToWhatsApp(message);
	}

	//-----------------------------
	/// <summary>
	/// シェアPopupView表示
	/// </summary>
	/// <param name="message">シェアする記事内容文</param>
	//-----------------------------
	public void ShowShareView(string message){
		PartialShowShareView(message);
	}

	//-----------------------------
	/// <summary>
	/// シェアPopupView表示
	/// </summary>
	/// <param name="message">シェアする記事内容文</param>
	//-----------------------------
	public void ShowShareView(string message, string image){
		PartialShowShareView(message, image);
	}

	//-----------------------------
	/// <summary>
	/// Messageシェア
	/// </summary>
	/// <param name="message">シェアする記事内容文</param>
	//-----------------------------
	public void ShareMessage(SocialTypes socialType, string message){
		// The partial method this calls has an empty body, so calling this has no effect for any
		// socialType.
		PartialShareMessage(socialType, message);
	}
	//-----------------------------
	/// <summary>
	/// Image + message シェア
	/// </summary>
	//-----------------------------
	public void ShareImageWithMessage(SocialTypes socialType, string imageData, string message){
		// The enum is sent to Java as its integer value, so the SocialTypes numbering must stay in
		// step with the Android side.
		PartialShareImageWithMessage(socialType, imageData, message);
	}
}
