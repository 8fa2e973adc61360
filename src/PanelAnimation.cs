/*
 * Asset holding separate tween settings for a panel's background and foreground.
 */
using UnityEngine;

public class PanelAnimation : ScriptableObject
{
    public PanelAnimationParameters Background;
    public PanelAnimationParameters Foreground;
}
