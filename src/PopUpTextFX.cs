using UnityEngine;
using TMPro;

public class PopUpTextFX : MonoBehaviour
{
    public Animator animator;
    public TextMeshProUGUI comboText;
    
    private void Start()
    {
        //automatically adjust length of animation so text goes away after animation is done
        AnimatorClipInfo[] clipInfo = animator.GetCurrentAnimatorClipInfo(0);
        // Lifetime equals the clip playing on layer 0 at Start. The animator must have a clip
        // there, or clipInfo[0] throws.
        Destroy(gameObject, clipInfo[0].clip.length);
    }

    public void SetText(string text)
    {
        comboText.text = text;
    }

}
