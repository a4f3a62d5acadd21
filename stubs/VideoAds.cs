// Stand-in for the rewarded video-ad SDK that AdcolonyScript calls: a request loads a video at
// once; showing it prints a line and grants the reward. No ad network is reached.
using System;

namespace AdColony
{
    public class VideoAd
    {
        public static void Request(string zoneId, Action<VideoAd> loaded, Action<string> failed)
        {
            loaded(new VideoAd());
        }

        public void Show(Action rewarded)
        {
            Console.WriteLine("(video ad shown)");
            rewarded();
        }
    }
}
