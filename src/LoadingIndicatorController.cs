/*
 * Drives the loading indicator scene: it turns ballCenter in discrete steps, one per child, and
 * can show or hide a percentage bubble.
 */
using UnityEngine;

public class LoadingIndicatorController : AbstractWindowController
{
    /// Ballの中心transform
    public Transform ballCenter;
    public LoadingFukidashi fukidashi;

    float _time = 0;
    int _count = 1;

    public override void Show()
    {
        gameObject.SetActive(true);
        fukidashi.gameObject.SetActive(false);
        _time = 0;
        // One rotation step per child of ballCenter.
        _count = ballCenter.childCount;
    }

    public override void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnHideComplete()
    {
        windowManager.OnCompleteCloseWindowScene();
        windowManager = null;
    }

    void Update()
    {
        _time += Time.deltaTime;
        // Advances _count steps per second; e.g. 8 children at _time 0.3 give step 2 (floor of
        // 2.4) and an angle of -90 degrees.
        int step = (int)(_time * _count) % _count;
        ballCenter.eulerAngles = new Vector3(0f, 0f, -step * (360f / _count));
    }

    /// <summary>
    /// ダイアログのパーセンテージを表示する
    /// </summary>
    /// <param name="percent"></param>
    public void SetFukidashiPercent(int percent)
    {
        this.fukidashi.SetPercent(percent);
        this.fukidashi.gameObject.SetActive(true);
    }

    public void HideFukidashi()
    {
        this.fukidashi.gameObject.SetActive(false);
    }
}
