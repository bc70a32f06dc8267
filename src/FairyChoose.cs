/*
 * Keeps the fairy and review objects hidden at start and shows the fairy by chance when Choose is
 * called.
 */
using UnityEngine;

public class FairyChoose : MonoBehaviour {
    [SerializeField]
    GameObject fairy;
    [SerializeField]
    GameObject review;

    GameManager game_manager;

    public bool IsFairyActive{
        get{ return fairy.activeSelf;}
        set{ fairy.SetActive(value);}
    }

    public bool IsReviewActive{
        get{ return review.activeSelf; }
        set{ review.SetActive(value); }
    }

    void Start(){
        if(IsFairyActive){
            IsFairyActive = false;
        }

        if(IsReviewActive){
            IsReviewActive = false;
        }

        if(game_manager == null){
            game_manager = Singleton<GameManager>.Instance;
        }
    }

    /// <summary>
    /// rate is a percent: Random.Range(0, 100) gives 0 to 99, so 30 succeeds 30 times in 100, 0
    /// never and 100 or more always. Nothing happens during a power-up or while the fairy is
    /// already shown.
    /// </summary>
    public void Choose(int rate){
        if(game_manager.IsPowerup){
            return;
        }

        if(Random.Range(0, 100) < rate && !IsFairyActive){
            IsFairyActive = true;
        }
    }
}
