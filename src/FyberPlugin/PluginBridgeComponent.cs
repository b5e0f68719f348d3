/*
 * Implements IPluginBridge so that each bridge call returns at once, giving false or an empty
 * string where a value is expected.
 */
using UnityEngine;

namespace FyberPlugin
{
	internal class PluginBridgeComponent : IPluginBridge
	{
		/// <summary>
		/// Runs once, before the first instance is created or a static member is used, so
		/// FyberGameObject.Init precedes any bridge call.
		/// </summary>
		static PluginBridgeComponent()
		{
			FyberGameObject.Init();
		}

		public void StartSDK(string json)
		{

		}
		public bool Cache(string action)
		{
			return false;
		}
		public void Request(string json)
		{

		}
		public void StartAd(string json)
		{

		}
		public bool Banner(string json)
		{
			return false;
		}
		public void Report(string json)
		{

		}
		public string Settings(string json)
		{
			return string.Empty;
		}
		public void EnableLogging(bool shouldLog)
		{

		}
		public void GameObjectStarted()
		{

		}
		public void ApplicationQuit()
		{

		}
	}
}
