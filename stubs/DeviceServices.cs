// Stand-ins for the device services the game wraps: the share sheet (TalroDor.SharingSystem.VSSHARE),
// the leaderboards (TalroDor.social.LeaderboardManager) and the rate-us popup
// (TalroDor.VSRATE.RateUsManager). No device here: each reports what was asked.
using System.Collections.Generic;
using UnityEngine;

namespace TalroDor.SharingSystem
{
    public static class VSSHARE
    {
        public static void DOTakeScreenShot() { Engine.Report("share: screenshot taken"); }
        public static void DOOpenScreenshotButton() { Engine.Report("share: screenshot button shown"); }
        public static void DOOnclickedOnIconScreenshot() { Engine.Report("share: share sheet opened"); }
    }
}

namespace TalroDor.social
{
    public static class LeaderboardManager
    {
        static readonly Dictionary<string, int> scores = new Dictionary<string, int>();

        public static void ReportScore(string leaderboardId, int score)
        {
            scores[leaderboardId] = score;
            Engine.Report("leaderboard score: " + leaderboardId + " = " + score);
        }

        public static void ShowLeaderboardUI()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in scores) lines.Add(kv.Key + " " + kv.Value);
            Engine.Report("leaderboards shown: " + string.Join(", ", lines));
        }
    }
}

namespace TalroDor.VSRATE
{
    public static class RateUsManager
    {
        public static void ShowRateUsWindows() { Engine.Report("rate-us window shown"); }
        public static void HideRateUsWindows() { Engine.Report("rate-us window hidden"); }
    }
}
