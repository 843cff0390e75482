// Stand-in for the Polymer ad network SDK (rewarded videos and interstitials). Nothing is shown:
// a rewarded video is always loaded, and one shown plays for one frame, then reports that it was
// watched to the end (or failed, when a test sets failVideos); interstitials are only counted.
using System;
using System.Collections;
using UnityEngine;

namespace Polymer
{
    public static class PolyBaseApi
    {
        public static bool failVideos;
        public static int interstitialsShown;
        public static Action<string> onRewardLoaded;
        public static Action onRewardShown;
        public static Action<bool> onRewardClosed;
        static Player player;

        public static bool isRewardReady()
        {
            return true;
        }

        public static void loadRewardVideo()
        {
            if (onRewardLoaded != null) onRewardLoaded("reward");
        }

        public static void showRewardVideo()
        {
            if (!player) player = new GameObject("PolyBaseApi").AddComponent<Player>();
            player.StartCoroutine(Play());
        }

        static IEnumerator Play()
        {
            if (onRewardShown != null) onRewardShown();
            yield return null;
            if (onRewardClosed != null) onRewardClosed(!failVideos);
            loadRewardVideo();
        }

        public static void showInterstitial()
        {
            interstitialsShown++;
            Debug.Log("interstitial ad");
        }

        class Player : MonoBehaviour
        {
        }
    }
}
