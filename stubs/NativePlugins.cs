// Stand-in for the native plugins SDK (VoxelBusters.NativePlugins, VoxelBusters.Utility): billing
// and game services. The products come from NPSettings.json beside the program. Billing answers
// unpaid (a FAILED transaction) unless a test sets Paid; the product list needs the device online.
// Game services keep reported scores and achievement progress in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public class BillingProduct
    {
        public string Name { get; set; }
        public string ProductIdentifier { get; set; }
        public string Price { get; set; }
        public string LocalizedPrice => Price;
    }

    public enum eBillingTransactionState { PURCHASED, FAILED, RESTORED }
    public enum eBillingTransactionVerificationState { SUCCESS, FAILED }

    public class BillingTransaction
    {
        public string ProductIdentifier, TransactionIdentifier, TransactionReceipt, Error;
        public eBillingTransactionState TransactionState;
        public eBillingTransactionVerificationState VerificationState;
        public DateTime TransactionDateUTC, TransactionDateLocal;
    }

    public class BillingSettings
    {
        public BillingProduct[] Products { get; set; }
    }

    public class LeaderboardMetadata
    {
    }

    public class GameServicesSettings
    {
        public LeaderboardMetadata[] LeaderboardMetadataCollection = new LeaderboardMetadata[0];
    }

    public static class NPSettings
    {
        public static BillingSettings Billing => JsonSerializer.Deserialize<BillingSettings>(
            File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "NPSettings.json")));
        public static GameServicesSettings GameServicesSettings = new GameServicesSettings();
    }

    public static class NPBinding
    {
        public static Billing Billing = new Billing();
        public static GameServices GameServices = new GameServices();
    }

    public class Billing
    {
        public static event Action<BillingProduct[], string> DidFinishRequestForBillingProductsEvent;
        public static event Action<BillingTransaction> DidFinishProductPurchaseEvent;
        // Only a test sets this; the store then answers PURCHASED.
        public bool Paid;
        readonly HashSet<string> purchased = new HashSet<string>();

        /// <summary>
        /// Both are fixed true in this stub, while the real plugin reports whether the device's
        /// store supports billing and payments.
        /// </summary>
        public bool IsAvailable() => true;
        public bool CanMakePayments() => true;
        public bool IsProductPurchased(BillingProduct product) => purchased.Contains(product.ProductIdentifier);

        public void RequestForBillingProducts(BillingProduct[] products)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
                DidFinishRequestForBillingProductsEvent?.Invoke(null, "The store cannot be reached");
            else
                DidFinishRequestForBillingProductsEvent?.Invoke(products, null);
        }

        public void BuyProduct(BillingProduct product)
        {
            if (Paid)
                purchased.Add(product.ProductIdentifier);
            DidFinishProductPurchaseEvent?.Invoke(new BillingTransaction
            {
                ProductIdentifier = product.ProductIdentifier,
                TransactionState = Paid ? eBillingTransactionState.PURCHASED : eBillingTransactionState.FAILED,
                VerificationState = Paid ? eBillingTransactionVerificationState.SUCCESS : eBillingTransactionVerificationState.FAILED,
                TransactionDateUTC = DateTime.UtcNow,
                TransactionDateLocal = DateTime.Now,
                Error = Paid ? null : "Payment declined",
            });
        }
    }

    public enum eLeaderboardTimeScope { ALL_TIME }

    public class User
    {
    }

    public class LocalUser : User
    {
        public bool IsAuthenticated;

        /// <summary>
        /// Sign-in succeeds at once with no player prompt in this stub, unlike a platform game
        /// service.
        /// </summary>
        public void Authenticate(Action<bool, string> onCompletion)
        {
            IsAuthenticated = true;
            onCompletion(true, null);
        }

        public void SignOut(Action<bool, string> onCompletion)
        {
            IsAuthenticated = false;
            onCompletion(true, null);
        }
    }

    public class GameServices
    {
        public LocalUser LocalUser = new LocalUser();
        readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
        readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public void LoadUsers(string[] userIDs, Action<User[], string> onCompletion)
        {
            // The requested ids are ignored and an empty array comes back, while the real call
            // loads those players' details.
            onCompletion(new User[0], null);
        }

        public void ReportScoreWithGlobalID(string leaderboardID, long score, Action<bool, string> onCompletion)
        {
            if (!scores.ContainsKey(leaderboardID))
                scores[leaderboardID] = new List<long>();
            scores[leaderboardID].Add(score);
            onCompletion(true, null);
        }

        public void ShowLeaderboardUIWithGlobalID(string leaderboardID, eLeaderboardTimeScope timeScope, Action<string> onCompletion)
        {
            List<long> board = scores.TryGetValue(leaderboardID, out List<long> found) ? found : new List<long>();
            Console.WriteLine("Leaderboard " + leaderboardID + ": " + string.Join(", ", board.OrderByDescending(s => s)));
            onCompletion(null);
        }

        /// <summary>
        /// Every achievement needs one step in this stub, whatever its id, while the real count
        /// comes from the achievement's configuration.
        /// </summary>
        public int GetNoOfStepsForCompletingAchievement(string achievementID) => 1;

        public void ReportProgressWithGlobalID(string achievementID, double percentage, Action<bool, string> onCompletion)
        {
            progress[achievementID] = percentage;
            Console.WriteLine("Achievement " + achievementID + ": " + percentage + "% reported");
            onCompletion(true, null);
        }
    }
}

namespace VoxelBusters.Utility
{
    public static class StringExtensions
    {
        public static string GetPrintableString(this string text) => text ?? "NULL";
    }
}
