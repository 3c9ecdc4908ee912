// Stand-in for the Muneris SDK core (callbacks, cargo, server messages, app events); StandIn is the host/test side.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Muneris {
	public interface IMunerisCallback {}

	public interface IUntypedMessagecallback : IMunerisCallback {
		void OnUntypedMessageReceive (Message message);
	}

	public enum MessageType { Credits, Text }

	public class Message {
		public MessageType MessageType;
		public Hashtable Data;
	}

	[AttributeUsage(AttributeTargets.Interface)]
	public class MunerisInterfaceAttribute : Attribute {
		public string AndroidProxyClass, IosProxyClass, UnityHandlerClass;
	}

	public class MunerisGameObject : MonoBehaviour {}

	public static class Muneris {
		static List<IMunerisCallback> callbacks = new List<IMunerisCallback>();
		public static void AddCallback (IMunerisCallback callback) { callbacks.Add(callback); }
		public static Hashtable GetCargo () { return StandIn.Cargo; }
		internal static void Each<T> (Action<T> call) {
			foreach (IMunerisCallback c in callbacks.ToArray()) if (c is T t) call(t);
		}
	}

	public static class StandIn {
		internal static bool paid;
		public static Hashtable Cargo = new Hashtable();
		public static List<(string Name, Hashtable Params)> Events = new List<(string Name, Hashtable Params)>();
		public static void SetPaid (bool isPaid) { paid = isPaid; }
		public static void PushMessage (MessageType type, Hashtable data) {
			Message m = new Message { MessageType = type, Data = data };
			Muneris.Each<IUntypedMessagecallback>(c => c.OnUntypedMessageReceive(m));
		}
	}
}

namespace Muneris.AppEvent {
	public static class AppEvents {
		public static void Report (string name, Hashtable parameters = null) {
			string s = "";
			if (parameters != null) foreach (DictionaryEntry e in parameters) s += " " + e.Key + "=" + e.Value;
			Debug.Log("Muneris event: " + name + s);
			StandIn.Events.Add((name, parameters));
		}
	}
}

namespace Muneris.NativeUIView {
	public enum UIPosition { BOTTOM_CENTER }
}

namespace Muneris.Alert {}
