/*
 * Decodes player records from server byte buffers. Each decoding method starts at a caller-given
 * offset, walks a local cursor through a fixed layout and stores each value in a public field.
 * Numbers come from BitConverter in the machine's byte order. Names are fixed-width UTF-16
 * little-endian areas, so their zero padding stays in the string as '\0' characters. PlayerIndex
 * has two 140-byte layouts, a general one and a friend-list one, and PlayerData has one 664-byte
 * layout. The buffer must hold the whole record past the offset, or BitConverter and GetString
 * throw.
 */
using UnityEngine;
using System;

/// <summary>
/// Summary row for one player. recvdata sets charid, guildid, nicepoint, playername and
/// nowgametype, while recvfrienddata sets charid, playername, playstatus and isfriend.
/// </summary>
[System.Serializable]
public class PlayerIndex
{
	public int charid ;//索引
	public int guildid ;//公会ID
	public int nicepoint ;//幸运星
	public string playername ;
	public int playstatus;//游戏状态
	/// <summary>
	/// recvfrienddata sets this to 1, and recvdata leaves it as it was.
	/// </summary>
	public int isfriend = 0;//是否好友
	public int nowgametype;//游戏类型
	
	public PlayerIndex()
	{
		playername = "";
		// recvdata never writes playstatus, so a row filled only by it keeps this 1.
		playstatus = 1;
	}
	
	public virtual short ReadShort (byte[] recvbyte,int offset)
	{
		return System.BitConverter.ToInt16(recvbyte,offset);
	}
	
	public virtual int ReadInt (byte[] recvbyte,int offset)
	{
		
		return System.BitConverter.ToInt32(recvbyte,offset);
	}
	
	public virtual double ReadDouble (byte[] recvbyte,int offset)
	{
		
		return System.BitConverter.ToDouble(recvbyte,offset);
	}
	public virtual void recvdata (byte[] recvbyte,int recvoffset)
	{
		var recvoff = 0;
		// Layout: charid at 0, guildid at 4, nicepoint at 8, and the name area from 12 to 140.
		charid = ReadInt (recvbyte,recvoffset+recvoff);
		recvoff += 4;
		guildid = ReadInt (recvbyte,recvoffset+recvoff);
		recvoff += 4;
		nicepoint = ReadInt (recvbyte,recvoffset+recvoff);
		recvoff += 4;
		
		// Decodes 124 bytes, which is 62 UTF-16 chars, while the cursor advances by 128.
		// nowgametype is then read from the last 4 bytes of that area, at offset 136. playstatus
		// is not read here.
		playername = System.Text.Encoding.Unicode.GetString (recvbyte,recvoffset+recvoff,124);
		recvoff += 128;
		nowgametype = ReadInt (recvbyte,recvoffset+recvoff-4);
		
		if(playstatus<0)
			playstatus = 0;
		
		UnityEngine.Debug.Log ((("end playerindex readoffset:"+recvoff)+" nowgametype:"+nowgametype
					));
		return;
	}
	
	public virtual void recvfrienddata (byte[] recvbyte,int recvoffset){
		var recvoff = 0;
		// Friend layout: charid at 0, then the name from 4 to 132 with all 64 chars decoded. Four
		// bytes at 132 are skipped unread, and playstatus sits at 136, for 140 bytes in all.
		charid = ReadInt (recvbyte,recvoffset+recvoff);
		recvoff += 4;
		playername = System.Text.Encoding.Unicode.GetString (recvbyte,recvoffset+recvoff,128);
		recvoff += 128;
		
		recvoff += 4;
		playstatus  = ReadInt (recvbyte,recvoffset+recvoff);
		recvoff += 4;
		
		// Marks the row as filled from the friend layout.
		isfriend = 1;
		return;
	}
}


/// <summary>
/// Full player profile decoded by recvdata. Its arrays must already exist with the constructor's
/// lengths, since recvdata fills them by index.
/// </summary>
[System.Serializable]
public class PlayerData
{
	
	public int charid ;
	public string accountname ;
	public string playername ;
	public uint lv ;//等级
	public string nickname ;//昵称
	public double expvalue ;//经验
	public double money ;//金币
	public uint guildid ;//公会ID
	public uint wincount ;//胜局次数
	public uint losecount ;//失败局数
	public uint tiecount ;
	public uint rank ;//排行值
	public uint nicepoint ;//幸运，换奖品的
	public uint channelid ;
	public uint tableid ;
	public int flashsocketpos ;
	public uint lastrecvtime ;
	
	public int[] bonusmoney ;
	public int[] savevalue1 ;
	public int[] savevalue2 ;
	public ushort[] savevalue3 ;
	
	public PlayerData()
	{
		accountname = "";
		playername = "";
		nickname = "";
		
		// These lengths, 4, 30, 4 and 32, match the loop counts in recvdata.
		bonusmoney = new int[4];
		savevalue1 = new int[30];
		savevalue2 = new int[4];
		savevalue3 = new ushort[32];
	}
	
	public virtual short ReadShort (byte[] recvbyte,int offset)
	{
		return System.BitConverter.ToInt16(recvbyte,offset);
	}
	
	public virtual int ReadInt (byte[] recvbyte,int offset)
	{
		return System.BitConverter.ToInt32(recvbyte,offset);
	}
	
	public virtual double ReadDouble (byte[] recvbyte,int offset)
	{
		return System.BitConverter.ToDouble(recvbyte,offset);
	}	
	
	public virtual void recvdata (byte[] recvbyte,int recvoffset)
	{
		var ii = 0;
		
		var recvoff = 0;
		// Offsets: charid 0, accountname 4, playername 132, lv 260, nickname 264, expvalue 392 and
		// money 400, then nine 4-byte values from 408 to 443.
		charid = ReadInt (recvbyte,recvoffset+recvoff);
		recvoff += 4;
		accountname = System.Text.Encoding.Unicode.GetString (recvbyte,recvoffset+recvoff,128);
		recvoff += 128;
		playername = System.Text.Encoding.Unicode.GetString (recvbyte,recvoffset+recvoff,128);
		recvoff += 128;
		// A signed read cast to uint keeps the bit pattern, so a stored -1 becomes 4294967295.
		lv  = ((uint)ReadInt (recvbyte,recvoffset+recvoff));
		recvoff += 4;
		nickname = System.Text.Encoding.Unicode.GetString (recvbyte,recvoffset+recvoff,128);
		recvoff += 128;
		expvalue  = ReadDouble (recvbyte,recvoffset+recvoff);
		recvoff += 8;
		money  = ReadDouble (recvbyte,recvoffset+recvoff);
		recvoff += 8;
		guildid  = ((uint)ReadInt (recvbyte,recvoffset+recvoff));
		recvoff += 4;
		wincount  = ((uint)ReadInt (recvbyte,recvoffset+recvoff));
		recvoff += 4;
		losecount  = ((uint)ReadInt (recvbyte,recvoffset+recvoff));
		recvoff += 4;
		tiecount  = ((uint)ReadInt (recvbyte,recvoffset+recvoff));
		recvoff += 4;
		rank  = ((uint)ReadInt (recvbyte,recvoffset+recvoff));
		recvoff += 4;
		nicepoint  = ((uint)ReadInt (recvbyte,recvoffset+recvoff));
		recvoff += 4;
		channelid  = ((uint)ReadInt (recvbyte,recvoffset+recvoff));
		recvoff += 4;
		tableid  = ((uint)ReadInt (recvbyte,recvoffset+recvoff));
		recvoff += 4;
		flashsocketpos = ReadInt (recvbyte,recvoffset+recvoff);
		recvoff += 4;
		
		// lastrecvtime sits at 444, then the arrays follow: bonusmoney at 448, savevalue1 at 464,
		// savevalue2 at 584 and savevalue3 from 600 to 663.
		lastrecvtime = ((uint)ReadInt (recvbyte,recvoffset+recvoff));
		recvoff += 4;
		ii = 0;
		while (ii<4) {
			bonusmoney[ii] = ReadInt (recvbyte,recvoffset+recvoff);
			recvoff += 4;
			ii ++ ;
		}
		
		ii = 0;
		while (ii<30) {
			savevalue1[ii] = ReadInt (recvbyte,recvoffset+recvoff);
			recvoff += 4;
			ii ++ ;
		}
		
		ii = 0;
		while (ii<4) {
			savevalue2[ii] = ReadInt (recvbyte,recvoffset+recvoff);
			recvoff += 4;
			ii ++ ;
		}
		
		ii = 0;
		while (ii<32) {
			// Each entry is two unsigned bytes, so the 32 entries take the last 64 bytes.
			savevalue3[ii]  = System.BitConverter.ToUInt16 (recvbyte,recvoffset+recvoff);
			recvoff += 2;
			ii ++ ;
		}
		return;
	}
}
