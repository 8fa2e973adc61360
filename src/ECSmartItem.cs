/*
 * Item image that runs the shared tap handling each frame through the UI camera, using ECScene's
 * static tap start point.
 */
using UnityEngine;

public class ECSmartItem : ItemImage
{
    // 自动环境换色组件，前处理
    public ECSmartItemFore Foreground;
    // 自动环境换色组件，后处理
    public ECSmartItemBack Background;

    protected virtual void Update()
    {
        ECScene.CheckEventHint(
            GameManager.Display.UICamera,
            GameController.Instance.IsLock || Singleton<GUIGroup>.Instance.IsHintedUIButton,
            null);
    }
}
