// Stand-in for the game's Android plug-in, the Java class com.alvovan.UnityPlugin.UnityPluginMain
// (SIM, device ids, carrier billing, WeChat share, vibration). No device here: billing answers
// unpaid unless a test sets NextPayAnswer; shares and vibrations are recorded for tests to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using UnityEngine;
using com.unity3d.player;

namespace com.alvovan.UnityPlugin
{
	public class UnityPluginMain
	{
		// the answer of the next PayForMM ("SUCCESS" only when a test sets it); back to "FAILD" after each pay
		public static string NextPayAnswer = "FAILD";
		// what was asked: "payCode payNum", "Text timeline text" / "Image timeline WxH path", milliseconds
		public static readonly List<string> Pays = new List<string>();
		public static readonly List<string> Shares = new List<string>();
		public static readonly List<long> Vibrations = new List<long>();

		// the scripts that take the billing answer in OnPay(string), in the scenes that can pay
		static readonly string[] PayReceivers = { "GameRoot", "GameFancyChapters" };

		public static void Init(AndroidJavaObject context) { }

		// no SIM card in this machine
		public static string GetMainSim() { return "unknow"; }

		public static void InitFreelook(AndroidJavaObject context) { }
		public static void InitYidong(AndroidJavaObject context, string appID, string appKey) { }
		public static void InitWeChat(AndroidJavaObject context, string appID) { }

		public static void PayForMM(AndroidJavaObject context, string payCode, int payNum)
		{
			Pays.Add(payCode + " " + payNum);
			string answer = NextPayAnswer;
			NextPayAnswer = "FAILD";
			foreach (string name in PayReceivers)
			{
				Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
				Component holder = type == null ? null : UnityEngine.Object.FindObjectOfType(type) as Component;
				if (holder != null)
				{
					UnityPlayer.UnitySendMessage(holder.gameObject.name, "OnPay", answer);
					return;
				}
			}
			Debug.LogError("PayForMM: no object takes OnPay");
		}

		// the device's Wi-Fi MAC: the one the host was given (--device, one per simulated device), else
		// this machine's first interface with a real address (not the loopback's zeros)
		public static string DeviceMac;

		public static string GetMacAddress()
		{
			if (!string.IsNullOrEmpty(DeviceMac))
				return DeviceMac;
			foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
			{
				byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
				if (nic.NetworkInterfaceType != NetworkInterfaceType.Loopback && mac.Any(b => b != 0))
					return string.Join(":", mac.Select(b => b.ToString("x2")));
			}
			return string.Empty;
		}

		// the IPv4 address of that host, as the device's resolver gives it
		public static string GetIPAddress(string host)
		{
			try
			{
				IPAddress address = Dns.GetHostAddresses(host).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
				return address == null ? string.Empty : address.ToString();
			}
			catch (Exception e) when (e is SocketException || e is ArgumentException)
			{
				return string.Empty;
			}
		}

		public static void Vibrator(AndroidJavaObject context, long milliseconds) { Vibrations.Add(milliseconds); }

		public static void WxSendText(AndroidJavaObject context, string text, int timeline) { Shares.Add("Text " + timeline + " " + text); }

		// only a picture that is there can be shared
		public static void WxSendImge(AndroidJavaObject context, string path, int width, int height, int timeline)
		{
			if (File.Exists(path))
				Shares.Add("Image " + timeline + " " + width + "x" + height + " " + path);
			else
				Debug.LogError("WxSendImge: no file " + path);
		}
	}
}
