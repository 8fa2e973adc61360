public enum Sounds
{
	/// <summary>
	/// None is zero, meaning no sound effect.
	/// </summary>
	None = 0,
	ButtonClick,
	/// <summary>
	/// Names are kept exactly as they are, misspellings included, since they likely match the sound
	/// resource names.
	/// </summary>
	se_ashioto,
	se_attack,
	se_badlast,
	se_bigdoor_unlook,
	se_blacklight_on,
	se_bloodlast,
	se_bolt,
	se_bookstandslide,
	se_box_open,
	se_chain,
	se_curtain,
	se_desk_close,
	se_desk_lock,
	se_desk_open,
	se_door_close,
	se_door_lock,
	se_down,
	se_drill,
	se_eyehit,
	se_getcoin,
	se_getmoney,
	se_getscrap,
	se_gimicopen,
	se_heart,
	se_itemerror,
	se_itemget,
	se_itemmix,
	se_key_into,
	se_key_turne,
	se_key_unlock,
	se_kiss,
	se_kuginuki,
	se_neji,
	se_noize,
	se_partslide,
	se_shock,
	se_shock2,
	se_slide,
	se_switch,
	se_tap,
	se_title,
	se_tv_noiz,
	se_tv_off,
	se_window_open
}
