/*
 * Copies the color property onto Sprite every LateUpdate, so changes to the serialized _color tint
 * the sprite.
 */
using UnityEngine;

public class ColorAnimation : MonoBehaviour {

	public tk2dBaseSprite Sprite;

	[SerializeField]
	public Color _color;
	void LateUpdate(){
		Sprite.color = color;
	}

	public Color color {
		get{
			return _color;
		}
		set{
			if(value != _color){
				_color = value;
			}
		}
	}
}
