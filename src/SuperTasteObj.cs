/*
 * Holds one place record with an id, number, text fields and coordinates, filled from a fixed-size
 * binary block by recvdata.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SuperTasteObj {
	public int id;
	public int zipcode;
	public string name;
	public string tel;
	public string address;
	public string intro;
	public string opentime;
	public float lat;
	public float lon;
	
	public SuperTasteObj()
	{
		name = "";
		tel = "";
		address = "";
		intro = "";
		opentime = "";
	}
	
	public virtual Int16 ReadShort(byte[] recvbyte , int offset)
	{
		return System.BitConverter.ToInt16(recvbyte, offset);
	}
	
	public virtual int ReadInt(byte[] recvbyte , int offset)
	{
		return System.BitConverter.ToInt32(recvbyte, offset);
	}
	
	public virtual double ReadFloat(byte[] recvbyte , int offset)
	{
		return System.BitConverter.ToSingle(recvbyte, offset);
	}
	
	/// <summary>
	/// Reads a fixed 816-byte record: two 4-byte ints, strings of 128, 32, 256, 256 and 128 bytes,
	/// then two 4-byte floats; the return value lets the caller move to the next record.
	/// </summary>
	public virtual int recvdata(byte[] recvbyte , int recvoffset)
	{
		int offset = 0;
		id = ReadInt(recvbyte , recvoffset+offset);offset += 4;	
		zipcode = ReadInt(recvbyte , recvoffset+offset);offset += 4;						
		// Unicode here means UTF-16 little-endian, so 128 bytes give 64 characters, with any
		// padding kept in the string.
		name = System.Text.Encoding.Unicode.GetString(recvbyte, recvoffset+offset ,128);offset += 128;
		tel = System.Text.Encoding.Unicode.GetString(recvbyte, recvoffset+offset ,32);offset += 32;
		address = System.Text.Encoding.Unicode.GetString(recvbyte, recvoffset+offset ,256);offset += 256;
		intro = System.Text.Encoding.Unicode.GetString(recvbyte, recvoffset+offset ,256);offset += 256;
		opentime = System.Text.Encoding.Unicode.GetString(recvbyte, recvoffset+offset ,128);offset += 128;
		lat = (float)ReadFloat(recvbyte , recvoffset+offset);offset += 4;	
		lon = (float)ReadFloat(recvbyte , recvoffset+offset);offset += 4;						

		return offset;
	}
}
