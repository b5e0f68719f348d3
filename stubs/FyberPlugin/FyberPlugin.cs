// Stand-in for the Fyber ad SDK: the bridge interface that src/FyberPlugin/PluginBridgeComponent.cs
// implements, and an Init with nothing to start.
namespace FyberPlugin
{
    public interface IPluginBridge
    {
        void StartSDK(string json);

        bool Cache(string action);

        void Request(string json);

        void StartAd(string json);

        bool Banner(string json);

        void Report(string json);

        string Settings(string json);

        void EnableLogging(bool shouldLog);

        void GameObjectStarted();

        void ApplicationQuit();
    }

    public static class FyberGameObject
    {
        public static void Init()
        {
        }
    }
}
