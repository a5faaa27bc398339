/*
 * Stores payloads as a list of types; adding a physical payload records its type and destroys its
 * object. Pouring moves entries to another buffer, subject to that buffer's inherited accepts
 * check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PayloadBuffer : PayloadFilter
{
	public List<Payload.Type> payloads = new List<Payload.Type>();

	public void add(Payload payload)
	{
		this.add(payload.type);
		UnityEngine.Object.Destroy(payload.gameObject);
	}

	public void add(Payload.Type type)
	{
		this.payloads.Add(type);
	}

	public void pourInto(PayloadBuffer receiver)
	{
		// Iterates over a copy because the loop removes from this list. Pouring [Iron, Steel,
		// Iron] into a buffer that accepts only Iron leaves [Steel] here and adds Iron twice
		// there.
		new List<Payload.Type>(this.payloads).ForEach(delegate(Payload.Type type)
		{
			if (!receiver.accepts(type)) {
				return;
			}
			this.remove(type);
			receiver.add(type);
		});
	}

	public bool contains(Payload.Type type)
	{
		return this.payloads.Contains(type);
	}

	public void remove(Payload.Type type)
	{
		// Removes only the first matching entry.
		this.payloads.Remove(type);
	}

	public void remove(int quantity)
	{
		// Drops the oldest quantity entries; asking for more entries than the list holds throws
		// ArgumentException.
		this.payloads.RemoveRange(0, quantity);
	}

	public void each(Action<Payload.Type> action)
	{
		this.payloads.ForEach(action);
	}

	public void clear()
	{
		this.payloads.Clear();
	}

	public bool isEmpty()
	{
		return this.payloads.Count == 0;
	}

	public int size()
	{
		return this.payloads.Count;
	}
}
