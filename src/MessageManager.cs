/*
 * Serializable data: a MessageGroup holds MessageEntry items, each with a kind, key, amount and
 * image name, plus a button string.
 */
using UnityEngine;

[System.Serializable]
public class MessageEntry{
	public enum messageType{
		Text,
		Coin, 
		Ball, 
		Sprite,
		texture,
		TextFromString,
		SpriteFromString
	}
	public messageType _messageType;
	public string messageKey;
	public int amount;
	public string imageName;
}

[System.Serializable]
public class MessageGroup{
	public MessageEntry[] Messages;
	public string ButtonString;
}
