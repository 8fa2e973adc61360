/*
 * Base for ScriptableObject data assets, adding a serialized integer DATA_VERSION that defaults to
 * zero.
 */
using UnityEngine;

public class DataClassBase : ScriptableObject {
	public int DATA_VERSION = 0;
}
