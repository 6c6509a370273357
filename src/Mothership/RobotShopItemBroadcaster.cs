/*
 * Turns a click into a Notification carrying a configured message type and value. The Notification
 * is sent through a SignalChain that starts at the listener transform. The type and value are set
 * beforehand, through the inspector or the properties, and each OnClick builds a new chain and a
 * new Notification.
 */
using Svelto.Tasks;
using Svelto.Tasks.ExtraTasks;
using Svelto.SignalChain;
using UnityEngine;

namespace Mothership
{
	public sealed class RobotShopItemBroadcaster : MonoBehaviour
	{
		//--------------------------------------------------------------------------------------------------------
		public MessageType messageType;

		private Transform _listener;

		//--------------------------------------------------------------------------------------------------------
		public Transform listener
		{ 
			get { return _listener; }
			set { _listener = value; }
		}

		private uint _sendValue;

		//--------------------------------------------------------------------------------------------------------
		public uint sendValue
		{ 
			get { return _sendValue; }
			set { _sendValue = value; }
		}

		//--------------------------------------------------------------------------------------------------------
		public void OnClick()
		{
			// A fresh chain is made on each click, so a change to listener takes effect on the
			// next click.
			SignalChain chain = new SignalChain(listener);
			chain.Send<RobotShopItemBroadcaster.Notification>(new RobotShopItemBroadcaster.Notification(messageType, sendValue));
		}

		//--------------------------------------------------------------------------------------------------------
		public class Notification
		{
			public Notification(MessageType aMessageType, uint aItemIndex)
			{
				_messageType	= aMessageType;
				_itemIndex		= aItemIndex;
			}

			//--------------------------------------------------------------------------------------------------------
			MessageType	_messageType;
			public MessageType messageType		{ get { return _messageType; } }

			//--------------------------------------------------------------------------------------------------------
			uint _itemIndex;
			public uint itemIndex		{ get { return _itemIndex; } }
		}

		//--------------------------------------------------------------------------------------------------------
		public enum MessageType
		{
			/// <summary>
			/// Receivers tell the three actions apart by this value, while the number sent with
			/// each comes from sendValue.
			/// </summary>
			Preview,
			BuyGC,
			BuyRP
		}
	}
}
