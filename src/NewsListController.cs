/*
 * Casts the selected list item to NewsData and passes only its id to the news scene controller.
 */
using UnityEngine;

/// <summary>
/// ListView を制御する
/// </summary>
public class NewsListController : AbstractListController {

    public NewsSceneController controller;

    #region Override

    public override void OnSelectedData(object data)
    {
        NewsData newsData = (NewsData)data;
        controller.OnSelectedData(newsData.id);
    }

    #endregion
}
