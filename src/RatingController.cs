/*
 * Builds a localized rating dialog from the localization tables and passes it to EasyMobile's
 * StoreReview.RequestRating.
 */
using EasyMobile;
using UnityEngine;

public class RatingController : MonoBehaviour
{
    public GameController game;

    LocalizationManager l;

    private void Start()
    {
    }

    public void AskRating()
    {
        Debug.Log("<green>ASKING RATING</green>");
        // The localization manager and its lang index are read on each call, so the dialog uses
        // the language set at that moment.
        l = game.local;

        RatingDialogContent ratingDialog = new RatingDialogContent(

                l.R_TITLE[l.lang].text,
                l.R_MESSAGE[l.lang].text,
                l.R_LOW_RATING_MESSAGE[l.lang].text,
                l.R_HIGH_RATING_MESSAGE[l.lang].text,
                l.R_POSTPONE_BUTTON_LABEL[l.lang].text,
                l.R_REFUSE_BUTTON_LABEL[l.lang].text,
                l.R_RATE_BUTTON_LABEL[l.lang].text,
                l.R_CANCEL_BUTTON_LABEL[l.lang].text,
                l.R_FEEDBACK_BUTTON_LABEL[l.lang].text
            );

        StoreReview.RequestRating(ratingDialog);
    }

}
