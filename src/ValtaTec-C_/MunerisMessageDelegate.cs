using Muneris;
using System;
using UnityEngine;

public class MunerisMessageDelegate : IMunerisCallback, IUntypedMessagecallback {

	public MunerisMessageDelegate() { }
	
	public void OnMessagesFailed(String error) {
		Debug.LogError ("! Failed to receive messages: " + error);
	}

	/// <summary>
	/// Called even when there are no messages; a null message means none arrived.
	/// </summary>
	public void OnUntypedMessageReceive(Message message) {
		/*
		 * Even there is no messages, OnUntypedMessageReceive will be called.
		 * To check whether there is valid messages:
		 */
		if (message == null) {
			Debug.Log("- No messages...");
			return;
		}
		
		 /*
		  * It is recommended to check message type by: (int)message.MessageType == 0 
		  */
		Debug.Log ("- Message Type: " + message.MessageType);

		//get credits
		if ((int)message.MessageType == 0) {
			// Type 0 carries credits. The casts need "Credits" to convert to int and "Reason" to a
			// string.
			Debug.Log ("- Received " + message.Data["Credits"] + " points: " + message.Data["Text"] );				
			GameController.GetVenderPoints ((int)message.Data["Credits"], (string)message.Data["Reason"] );
			FlurryController.LogEvent ("Muneris - Get Credits");
		}
		
		//display plain message
		if(message.MessageType == MessageType.Text) {
			// A text message needs both "Subject" and "Text" entries.
			GameController.ShowMunerisMSG((string)message.Data["Subject"], (string)message.Data["Text"] );
		}
	}
}
