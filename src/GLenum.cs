//
// GL基本列挙型
// 
//	ポリゴンに対して特殊処理を行う場合に使用します。
// 
public enum GLenum : int
{
	/// <summary>
	/// The values run from 0 to 10 in declaration order, so casting to int gives each factor's
	/// place in this list.
	/// </summary>
	GL_ZERO				    = 0,
	GL_ONE					= 1,
	GL_SRC_COLOR			= 2,
	GL_ONE_MINUS_SRC_COLOR	= 3,
	GL_SRC_ALPHA			= 4,
	GL_ONE_MINUS_SRC_ALPHA	= 5,
	GL_DST_ALPHA			= 6,
	GL_ONE_MINUS_DST_ALPHA	= 7,
	GL_DST_COLOR			= 8,
	GL_ONE_MINUS_DST_COLOR	= 9,
	GL_SRC_ALPHA_SATURATE	= 10,
}
