// Stand-in for the EasyMobile store-review dialog (EasyMobile.RatingDialogContent, StoreReview):
// the rating request prints the dialog it would show.
using System;

namespace EasyMobile
{
    public class RatingDialogContent
    {
        public RatingDialogContent(string title, string message, string lowRatingMessage, string highRatingMessage,
            string postponeButtonText, string refuseButtonText, string rateButtonText, string cancelButtonText,
            string feedbackButtonText)
        {
            Texts = new[] { title, message, lowRatingMessage, highRatingMessage, postponeButtonText, refuseButtonText,
                rateButtonText, cancelButtonText, feedbackButtonText };
        }

        public string[] Texts { get; private set; }
    }

    public static class StoreReview
    {
        /// <summary>
        /// Nothing appears on screen here, unlike EasyMobile, which shows the player its rating
        /// dialog.
        /// </summary>
        public static void RequestRating(RatingDialogContent content)
        {
            Console.WriteLine("Rating dialog: " + string.Join(" | ", content.Texts));
        }
    }
}
