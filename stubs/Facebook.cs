// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB), a sign-in and ads service: Init
// completes at once and calls back; activations are counted for the host. Nothing is sent anywhere.
namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static int activations { get; private set; }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => activations++;

        internal static void Reset()
        {
            IsInitialized = false;
            activations = 0;
        }
    }
}
