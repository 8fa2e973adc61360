/// <summary>
/// Contract that every game controller implements for its lifecycle and navigation steps.
/// </summary>
public interface IGameController
{
	void GameStart();		//ゲームスタート
	void GameClear();		//クリア
	void GameOver();		//ゲームオーバー
	void GamePause();		//ゲームポーズ
	void GameQuit();		//ゲーム終了
	void GameBack();		//前の画面に戻る
}
