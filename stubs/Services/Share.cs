// Stand-in for the phone's social sharing (Twitter, Facebook, Instagram and the system share
// sheet): records each image shared and the channel it went to, and announces it on the log.
using System.Collections.Generic;
using UnityEngine;

namespace StandIn.Services
{
    public static class Share
    {
        public static readonly List<string> channels = new List<string>();
        public static Texture2D lastImage { get; private set; }

        public static void Reset()
        {
            channels.Clear();
            lastImage = null;
        }

        public static void Post(string channel, Texture2D image)
        {
            channels.Add(channel);
            lastImage = image;
            Debug.Log("Share:: image shared to " + channel);
        }
    }
}
