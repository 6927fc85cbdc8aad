using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The level-complete window, the Next button that leaves it, and the short notifications.
/// </summary>
public partial class TweenerClass
{
    public void LevelCompleteEffect()
    {
        // TypeEffect appends, so the text starts empty; the Next button slides up into its place.
        levelCompleteText.text = string.Empty;
        NextLevelButton.transform.localPosition = nextButtPos - new Vector3(0, 200, 0);
        LevelCompleteSequence = DOTween.Sequence().SetAutoKill(false);
        LevelCompleteSequence.Append(LevelCompleteWindow.transform.DOScale(Vector3.one, LevelComleteEffectDuration))
            .Append(NextLevelButton.transform.DOLocalMove(nextButtPos, LevelComleteEffectDuration)).OnStart(() =>
            {
                LevelCreator_UGUI.soundManager.PlaySound("Excellent");
                StartCoroutine("TypeEffect");
            }).OnComplete(() =>
            {
                // A level solved before gives no diamonds again.
                if (!AnalyzeInitialize.levelAlreadyPlayed)
                {
                    LevelCreator_UGUI.DiamondsWithPlayer += LevelCreator_UGUI.diamondsToReward;
                    LevelCreator_UGUI.soundManager.PlaySound("DiamondsScore");
                }
                LevelCompleteSequence.Pause();
            });
    }

    public void NextLevelEffect()
    {
        LevelCreator_UGUI.soundManager.PlaySound("NextButton");
        LevelCompleteExitSequence = DOTween.Sequence().SetAutoKill(true);
        LevelCompleteExitSequence.Append(LevelCompleteWindow.transform.DOScale(Vector3.zero, LevelComleteEffectDuration)).OnComplete(() =>
        {
            // As on Play: past the last question there is no level to build.
            if (AnalyzeInitialize.QuestionNumber - 1 == LevelCreator_UGUI.questions.Length)
            {
                NotificationEffect(GameObject.Find("LastLevelNotification").gameObject);
            }
            else
            {
                LevelCreateEffect();
            }
        });
    }

    /// <summary>
    /// The notification grows in over a dimmed background, stays two seconds and shrinks away.
    /// </summary>
    public void NotificationEffect(GameObject notification)
    {
        NotificationSequence.Kill(false);
        NotificationSequence = DOTween.Sequence().SetAutoKill(true);
        NotificationSequence.Append(notification.transform.DOScale(Vector3.one, LevelComleteEffectDuration))
            .Insert(0, NotifyBGAlpha.GetComponent<Image>().DOFade(0.5f, LevelComleteEffectDuration))
            .Append(notification.transform.DOScale(Vector3.zero, LevelComleteEffectDuration).SetDelay(2.0f))
            .Insert(LevelComleteEffectDuration + 2.0f, NotifyBGAlpha.GetComponent<Image>().DOFade(0, LevelComleteEffectDuration));
    }
}
