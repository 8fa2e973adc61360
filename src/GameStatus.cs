/// <summary>
/// Values are implicit, so keep the order if a status is stored as a number.
/// </summary>
public enum GameStatus
{
	Stay,
	Initialize,
	Playing,		//プレイ中
	Pause,			//ポーズ
	Clear,			//クリア
	Over,			//ゲームオーバー
}
