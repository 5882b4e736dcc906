using GameAnalyticsSDK.Wrapper;
using UnityEngine;

namespace GameAnalyticsSDK.Events
{
    /// <summary>
    /// Thin static wrappers that pass real-money purchase events to GameAnalytics.
    /// </summary>
    public static class GA_Business
    {
        /// <summary>
        /// Same as the NewEvent function, but see below for required fields
        /// </summary>
        /// <param name="currency">Represents the currency specified as an ISO 4217 formatted
        ///  length 3 currency code. 
        ///  Examples: "USD" (US dollar), "SEK" (Swedish kroner), "GBP" (British pound)
        ///  Please see the ISO 4217 for more information on currency codes</param>
        /// <param name="amount">The amount of currency. 
        ///  The amount is specified in cents - to add $9.99 amount needs to be set to 999.</param>
        /// <param name="itemType">Represents the category of an event e.g. "CharacterBoost", "Membership", "GameLifeBoost". 
        ///  This is a required field.</param>
        /// <param name="itemId">This is the "id" of the Item purchased. 
        ///  This means a specific "id" and not the "name" of an item e.g. "Player_pack_9" is the "id" and "9 KickBucks" is the "name". 
        ///  This is a required field.</param>
        /// <param name="cartType">This field relates to where the item was "placed" or "merchandised" where the player could purchase it from. 
        ///  This is a required field.</param>
        /// <param name="receipt">For android transaction validation</param>
        /// <param name="signature">For android transaction validation</param>
        public static void NewEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            // The store is fixed as "google_play", so the receipt and signature must come from a
            // Google Play purchase.
            GA_Wrapper.AddBusinessEventWithReceipt(currency, amount, itemType, itemId, cartType, 
                                                   receipt, "google_play", signature);
        }

        /// <summary>
        /// The business event is used to track a real-world currency transaction inside the game, 
        /// e.g. a user purchasing an upgrade using real currency ($USD real money, etc). 
        /// This can be posted from a server or in iOS environment from a client. 
        /// This event will store currency amounts for all transactions per user and allow reporting of average spend per user and so on.
        /// </summary>
        /// <param name="currency">Represents the currency specified as an ISO 4217 formatted
        ///  length 3 currency code. 
        ///  Examples: "USD" (US dollar), "SEK" (Swedish kroner), "GBP" (British pound)
        ///  Please see the ISO 4217 for more information on currency codes</param>
        /// <param name="amount">The amount of currency. 
        ///  The amount is specified in cents - to add $9.99 amount needs to be set to 999.</param>
        /// <param name="itemType">Represents the category of an event e.g. "CharacterBoost", "Membership", "GameLifeBoost". 
        ///  This is a required field.</param>
        /// <param name="itemId">This is the "id" of the Item purchased. 
        ///  This means a specific "id" and not the "name" of an item e.g. "Player_pack_9" is the "id" and "9 KickBucks" is the "name". 
        ///  This is a required field.</param>
        /// <param name="cartType">This field relates to where the item was "placed" or "merchandised" where the player could purchase it from. 
        ///  This is a required field.</param>
        public static void NewEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            GA_Wrapper.AddBusinessEvent(currency, amount, itemType, itemId, cartType);
        }
    }
}
