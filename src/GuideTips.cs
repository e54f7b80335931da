/*
 * Shows a guide tooltip at a screen position with an arrow on the chosen side and types its text
 * out over two seconds with a DOTween text tween. m_textAnim stays non-null only while that typing
 * runs, which is what IsPlaying reports. ShowTips cuts the tween short and shows the full text at
 * once.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;
using NewBieGuide;

public class GuideTips : MonoBehaviour
{
    private Tweener m_textAnim = null;
    private string m_strTips = string.Empty;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayTips(string strTips, Vector2 pos, NewBieGuide.TipsDirection direction=TipsDirection.None)
    {
        gameObject.SetActive(true);

        // Kills any tween still typing the previous tip so two tweens never write into the same
        // Text.
        if (m_textAnim != null)
        {
            m_textAnim.Kill();
        }

        m_strTips = strTips;

        SetDirection(direction);

        this.transform.position = pos;

        var text = GetComponentInChildren<Text>();
        // Cleared first so DOText types the new tip from an empty string.
        text.text = string.Empty;
        m_textAnim = text.DOText(m_strTips, 2.0f).OnComplete(() =>
         {
             // Clearing the handle on completion is what makes IsPlaying return false afterwards.
             m_textAnim = null;
         }); 
    }

    public bool IsPlaying()
    {
        return m_textAnim != null;
    }

    public void ShowTips()
    {
        // Killing the tween doesn't fill in the text, so the full string is assigned explicitly
        // below.
        if (m_textAnim != null)
        {
            m_textAnim.Kill();
            m_textAnim = null;
        }
        var text = GetComponentInChildren<Text>();
        text.text = m_strTips;
    }

    /// <summary>
    /// Hides all four arrows before showing at most one. Pivots outside 0 to 1 shift the body away
    /// from pos on the arrow side; Left uses pivot x -0.2, putting the rect's left edge 20% of its
    /// width to the right of pos. Each of the four arrow children must exist, or .gameObject
    /// throws.
    /// </summary>
    private void SetDirection(TipsDirection direction)
    {
        var rect = GetComponent<RectTransform>();
        GameObject image_left = transform.Find("Arrow_left").gameObject;
        image_left.SetActive(false);
        GameObject image_right = transform.Find("Arrow_right").gameObject;
        image_right.SetActive(false);
        GameObject image_top = transform.Find("Arrow_top").gameObject;
        image_top.SetActive(false);
        GameObject image_bottom = transform.Find("Arrow_bottom").gameObject;
        image_bottom.SetActive(false);

        switch (direction)
        {
            case TipsDirection.None:
                rect.pivot = new Vector2(0.5f, 0.5f);
                break;
            case TipsDirection.Left:
                rect.pivot = new Vector2(-0.2f, 0.5f);
                image_left.SetActive(true);
                break;
            case TipsDirection.Right:
                rect.pivot = new Vector2(1.2f, 0.5f);
                image_right.SetActive(true);
                break;
            case TipsDirection.Up:
                rect.pivot = new Vector2(0.5f, 1.5f);
                image_top.SetActive(true);
                break;
            case TipsDirection.Down:
                rect.pivot = new Vector2(0.5f, -0.6f);
                image_bottom.SetActive(true);
                break;
            default:
                break;
        }
    }
}
