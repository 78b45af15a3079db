/*
 * Window controller whose Show, Hide and OnComplete overrides all do nothing.
 */
using UnityEngine;

public class ShareWindowSceneController : AbstractController
{

    public override void Show()
    {
    }
	
    public override void Hide()
    {
    }

    public override void OnComplete(SceneManagerType type)
    {
    }

}
