/*
 * Runs a box-opening panel. SetAni supplies the effect object, Animator and parameter ids,
 * BoxOpenEff plays the open sound at effect volume and shows the effect, and BoxClose hides effect
 * and gifts, sets the close parameter and calls OnJump on the game_BoxOpen2 panel when it exists.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class petBoxPanel : MonoBehaviour {

    public GameObject BoxEff;
    

    Animator animators;
    int animsParam;
    int animsCloseParam;
    public GameObject GiftParent;
    public AudioClip openBox;

    // Use this for initialization
    void Start () {
        
    }

    void OnEnable()
    {
        
        // Gifts start hidden each time the panel is enabled.
        GiftParent.SetActive(false);
    }
    public void SetAni(GameObject obj,Animator anim,int temp,int close)
    {
        BoxEff = obj;
        animators = anim;
        animsParam = temp;
        animsCloseParam = close;
    }

    public void BoxOpenEff()
    {
        NGUITools.PlaySound(openBox, GameRecordUtil.EffectVolumn);
        BoxEff.SetActive(true);
    }
    public void ShowGift()
    {
        
    }


    public void BoxClose()
    {
        BoxEff.SetActive(false);
        GiftParent.SetActive(false);
        // The int overload takes an Animator parameter hash id.
        animators.SetBool(animsCloseParam, true);
        if (UIManager.instance.GetPanel("game_BoxOpen2"))
        {
            GameBoxOpen info = UIManager.instance.GetPanel("game_BoxOpen2").GetComponent<GameBoxOpen>();
            info.OnJump();
        }
    }
}
