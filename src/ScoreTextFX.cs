using UnityEngine;
using TMPro;

public class ScoreTextFX : MonoBehaviour
{
    public Animator animator;
    public TextMeshProUGUI scoreText;

    private void Start()
    {
        //automatically adjust length of animation so text goes away after animation is done
        AnimatorClipInfo[] clipInfo = animator.GetCurrentAnimatorClipInfo(0);
        // Lifetime equals the clip on layer 0 at Start, and that layer must have a clip.
        Destroy(gameObject, clipInfo[0].clip.length);
    }

    public void SetText(string text)
    {
        scoreText.text = text;
    }
}
