/// <summary>
/// None is 0 and an unset field holds it; the tracks are numbered from 1.
/// </summary>
public enum Musics
{
	None = 0,
	bgm_badending,
	bgm_corridor,
	bgm_darkside,
	bgm_ending,
	bgm_opening,
	bgm_title,
	bgm_train,
	main
}
