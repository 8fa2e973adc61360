/*
 * Shared enums for dialog buttons, command kinds and directions, plus the name of a flag-update
 * notification message.
 */
using UnityEngine;

public enum DialogButtons
{
	None = 0,
	Panel,
	Yes,
	No,
	YesNo,
	OK,
}


public enum CommandType
{
	None,
	SendMail,
	RestoreItem,
}

public enum Directions
{
	Left,
	Right,
	Forward,
	Back
}

public static class Consts
{

	public const string MSG_FLAG_UPDATED = "MSG_FLAG_UPDATED";
}
