// Stand-in for the phone's screen capture: gives a blank Texture2D of the Screen's size.
using UnityEngine;

namespace StandIn.Services
{
    public static class ScreenCapture
    {
        public static Texture2D Capture()
        {
            return new Texture2D(Screen.width, Screen.height);
        }
    }
}
