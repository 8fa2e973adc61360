/// <summary>
/// シェア機能Unity用
/// </summary>

//---------------------------------
/// <summary>
/// シェア機能SNSclass
/// </summary>
//---------------------------------
public partial class ShareService
{
	private void PartialShareToStore(string review_url){
		// Called with no arguments, so the Java side must provide a zero-argument shareToStore.
		androidNative.CallStatic ("shareToStore");
	}

	//-----------------------------
	/// <summary>
	/// ストアでシェア
	/// </summary>
	/// <param name="review_url">レビューするURL文字列</param>
	/// <param name="title">シェアする記事title</param>
	/// <param name="content">シェアする記事内容文</param>
	public void PartialShareToStore(string title, string content, string review_url){
		// Only title and content are passed. The Java overload resolved here takes two strings.
		androidNative.CallStatic ("shareToStore", title, content);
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
	private void PartialShareToFacebook(string link_url, string title, string description, string picture_url){
	}

	//-----------------------------
	/// <summary>
	/// Twitterでシェア
	/// </summary>
	/// <param name="message">シェアする記事内容文</param>
	//-----------------------------
	private void PartialShareToTwitter(string message){
		// Each call reaches a Java static method by its name string. A renamed or missing method
		// surfaces only at runtime, as an exception from CallStatic.
		androidNative.CallStatic ("shareToTwitter", message);
	}

	//-----------------------------
	/// <summary>
	/// Lineでシェア
	/// </summary>
	/// <param name="message">シェアする記事内容文</param>
	//-----------------------------
	private void PartialShareToLine(string message){
		androidNative.CallStatic ("shareToLine", message);
	}

	//-----------------------------
	/// <summary>
	/// WatsApp
	/// </summary>
	/// <param name="message">シェアする記事内容文</param>
	//-----------------------------
	private void PartialShareToWhatsApp(string message){
		androidNative.CallStatic ("shareToWhatsApp", message);
	}

	//-----------------------------
	/// <summary>
	/// シェアPopupView表示
	/// </summary>
	/// <param name="message">シェアする記事内容文</param>
	//-----------------------------
	private void PartialShowShareView(string message){
		androidNative.CallStatic ("showShareView", message);
	}

	//-----------------------------
	/// <summary>
	/// シェアPopupView表示
	/// </summary>
	/// <param name="message">シェアする記事内容文</param>
	//-----------------------------
	private void PartialShowShareView(string message, string image){
		// This uses the same Java name as the one-argument form, so Java must overload
		// showShareView with a second string parameter.
		androidNative.CallStatic ("showShareView", message, image);
	}

	private void PartialShareMessage(SocialTypes socialType, string message) {

	}

	//-----------------------------
	/// <summary>
	/// Image + message シェア
	/// </summary>
	//-----------------------------
	private void PartialShareImageWithMessage(SocialTypes socialType, string imageData, string message){
		// The argument order (int type, image data, message) must match the Java method's
		// parameter order.
		androidNative.CallStatic("shareImageWithMessage", (int)socialType, imageData, message);
	}
}
