// Stand-in for the maker's shared library (DevOne): its singleton pattern and the ad network's
// manager. No ad is ever shown.
using System;
using UnityEngine;

namespace DevOne.Patterns
{
    /// <summary>One instance, made on first use.</summary>
    public class Singleton<T> where T : class, new()
    {
        static T instance;

        public static T Instance => instance ?? (instance = new T());
    }
}

namespace DevOne.ADS
{
    public enum RewardType
    {
        Continue
    }

    public class AdsManager : DevOne.Patterns.Singleton<AdsManager>
    {
        public static event Action<RewardType> OnRewarded;

        /// <summary>A full-screen ad: the stand-in only logs it.</summary>
        public void ShowFull() => Debug.Log("Ads stand-in: full-screen ad");

        /// <summary>A rewarded video: the stand-in shows none and rewards as a video watched to its end would.</summary>
        public void ShowReward(RewardType type)
        {
            Debug.Log("Ads stand-in: rewarded video " + type);
            OnRewarded?.Invoke(type);
        }
    }
}
