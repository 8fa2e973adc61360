/// <summary>
/// Values start at 1, so zero means no target.
/// </summary>
public enum SocialTypes
{
	/// <summary>
	/// Twitter.
	/// </summary>
	Twitter = 1,
	/// <summary>
	/// Facebook.
	/// </summary>
	Facebook = 2,
	/// <summary>
	/// Sina weibo.
	/// </summary>
	SinaWeibo = 3,
	/// <summary>
	/// Tencent weibo.
	/// </summary>
	TencentWeibo = 4
}
