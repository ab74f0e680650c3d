/*
 * Static message hub: listeners register a Callback under a message name and Broadcast calls them
 * in the order they were added; a message nobody listens to does nothing. Cleanup drops every
 * listener (MessengerHelper calls it when its object is disabled).
 */
using System;
using System.Collections.Generic;

public static class Messenger
{
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void AddListener<T>(string eventType, Callback<T> handler) {
		Add(eventType, handler);
	}

	public static void AddListener<T, U>(string eventType, Callback<T, U> handler) {
		Add(eventType, handler);
	}

	public static void RemoveListener<T>(string eventType, Callback<T> handler) {
		Remove(eventType, handler);
	}

	public static void RemoveListener<T, U>(string eventType, Callback<T, U> handler) {
		Remove(eventType, handler);
	}

	public static void Broadcast<T>(string eventType, T arg1) {
		Callback<T> callback = Get(eventType) as Callback<T>;
		if (callback != null) {
			callback(arg1);
		}
	}

	public static void Broadcast<T, U>(string eventType, T arg1, U arg2) {
		Callback<T, U> callback = Get(eventType) as Callback<T, U>;
		if (callback != null) {
			callback(arg1, arg2);
		}
	}

	public static void Cleanup() {
		eventTable.Clear();
	}

	private static void Add(string eventType, Delegate handler) {
		eventTable[eventType] = Delegate.Combine(Get(eventType), handler);
	}

	private static void Remove(string eventType, Delegate handler) {
		Delegate rest = Delegate.Remove(Get(eventType), handler);
		if (rest == null) {
			eventTable.Remove(eventType);
		} else {
			eventTable[eventType] = rest;
		}
	}

	private static Delegate Get(string eventType) {
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		return d;
	}
}
