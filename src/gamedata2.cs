/*
 * Rebuilds in-memory tables from comma-separated text: recvrecordname fills each record type's
 * field names and units, recvrecord fills rows of field values, and delrecord empties one type's
 * rows. Both parsers read the text in groups of four cells and index the static lists directly by
 * record type, padding them with empty entries so each type can be reached by its number. Because
 * the text is split on every comma, a value cannot contain one. A leading character above code 255
 * on the first cell is dropped before parsing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Field names of one record type and their units, both indexed by field number; runtype holds the
/// negative number sent with the record's name.
/// </summary>
public class recordnameclass
{
    public string recordname = string.Empty;

    public List<string> fieldname = new List<string>();
    public int runtype;
    public int recordtype;
    public List<string> unit = new List<string>();
}




/// <summary>
/// One row: its id and its values indexed by field number, padded with empty strings.
/// </summary>
public class recorddataclass
{
    public int recordid;

    public List<string> fielddata = new List<string>();
}

public class recordclass
{
    public List<recorddataclass> recorddata = new List<recorddataclass>();
    public int recordtype;
}

public class gamedata2
{
	
	     
    static public List<recordnameclass> allrecordname = new List<recordnameclass>();
    static public List<recordclass> allrecord = new List<recordclass>();
    /// <summary>
    /// A record whose name group carries this runtype becomes footrecordtype; -2 until one arrives.
    /// </summary>
    static public int footruntype=-2;
    static public int footrecordtype=-2;
    static public int needvaluefieldnum=1;// In a "field,value" pair list the value sits this many cells after its field number.
    /// <summary>
    /// Leaves a null in the slot so later types keep their positions; recvrecord builds a fresh
    /// entry there when that type arrives again.
    /// </summary>
    public static void delrecord(int delrecordtype)
    {
        int j = 0;
        for (j = 0; j < allrecord.Count; j++)
        {
            if (allrecord[j] != null && allrecord[j].recordtype == delrecordtype)
            {
                allrecord[j].recorddata = null;
                allrecord[j] = null;
                break;
            }
        }
    }
    /// <summary>
    /// Reads groups of four cells: record type, row id, field number, value. Rows are matched by
    /// id, but group order also matters: the new-row checks below can split one id into several
    /// rows. Null or empty input does nothing.
    /// </summary>
    public static void recvrecord(string recvdata)
    {
        if (recvdata == null || recvdata.Length == 0)
        {
            return;
        }
        string[] recvdata2 = recvdata.Split(',');
        if (recvdata2 == null || recvdata2.Length == 0)
        {
            return;
        }
        int readrecordtype = -1;

        int j = 0;
        int i = 0;


        int doi = 0;
        int jindex = -1;
        int recvrecordid = -1;
        int recvfieldname = -1;
        int findjrecorddata = -1;
        int lastrecordid = -1;
        int lastfieldname = -1;

        for (doi = 0; doi < recvdata2.Length; doi += 4)
        {
            i = doi;
            if (i == 0 && recvdata2[i].Length > 1)
            {
                int charvalue = (int)recvdata2[i][0];

                Debug.Log("charvalue:" + charvalue);

                // Rebuilds the cell without its first character.
                if (charvalue > 255)
                {
                    string recvdata3 = string.Empty;
                    int j2 = 0;
                    for (j2 = 0; j2 < recvdata2[i].Length - 1; j2++)
                    {
                        recvdata3 += recvdata2[i][j2 + 1];
                    }
                    recvdata2[i] = recvdata3;
                }
            }
            int readrecordtype0 = 0;
            // A cell that is not a number parses as 0 and is read as record type 0.
            int.TryParse(recvdata2[i], out readrecordtype0);

            if (i == 0)
            {

                Debug.Log("recvdata2[0]:" + recvdata2[0] + "," + recvdata2[i].Length + ",readrecordtype:" + readrecordtype0);
            }

            // A negative type ends the whole call; groups already read stay stored.
            if (readrecordtype0 < 0)
            {

                return;
            }
            else
            {
                readrecordtype = readrecordtype0;
            }
           
            // Pads allrecord with empty entries up to this type and gives the type a fresh entry;
            // a type already present keeps its rows.
            if (allrecord.Count <= readrecordtype || allrecord[readrecordtype]  == null)
            {


                for (j = 0; j < readrecordtype+1; j++)
                {
                    if (allrecord.Count <= j || allrecord[j] == null)
                    {
                        recordclass newrecord = new recordclass();

                        if (allrecord.Count <= j)
                        {
                            allrecord.Add(newrecord);
                        }
                        else
                        {
                            allrecord[j] = newrecord;
                        }

                        
                        allrecord[j].recordtype = j;

                    }
                }
                allrecord[readrecordtype] = new recordclass();
                allrecord[readrecordtype].recordtype = readrecordtype;
            }

           
            recvrecordid = 0;
            recvfieldname = 0;
            string recvstr = string.Empty;
            // A trailing group with fewer than three cells is ignored; a missing value cell stores
            // an empty string.
            if (i + 2 >= recvdata2.Length)
            {
                break;
            }
            int.TryParse(recvdata2[i + 1], out recvrecordid);
            int.TryParse(recvdata2[i + 2], out recvfieldname);

           if (i + 3 < recvdata2.Length)
            {
            recvstr = "" + recvdata2[i + 3];
            }
           
            // Groups with a negative field number are skipped and leave the row tracking
            // unchanged.
            if (recvfieldname >= 0)
            {
                jindex = -1;

                for (j = 0; j < allrecord[readrecordtype].recorddata.Count; j++)
                {
                    if (allrecord[readrecordtype].recorddata[j].recordid == recvrecordid)
                    {
                        jindex = j;

                        break;
                    }
                }
                // findjrecorddata is the row written by the previous stored group, -1 at the
                // start; a match earlier than it is redirected to that later row, so among rows
                // sharing an id the newest receives the value.
                if (jindex >= 0 && jindex < findjrecorddata)
                {
                    jindex = findjrecorddata;
                }
                // Same row and id with a smaller field number than last time opens a new row; id 7
                // fields 0,1,2 followed by id 7 field 1 gives a second row for id 7.
                if (jindex == findjrecorddata && recvrecordid == lastrecordid && recvfieldname < lastfieldname)
                {
                    jindex = -1;

                }
                // Field 0 after a higher field in the same row also opens a new row, whatever the
                // id.
                if (jindex == findjrecorddata && recvfieldname == 0 && recvfieldname < lastfieldname)
                {
                    jindex = -1;


                }
                // The new row goes at the end and takes the received id.
                if (jindex < 0)
                {
                    jindex = allrecord[readrecordtype].recorddata.Count;

                    if (allrecord[readrecordtype].recorddata.Count <= jindex)
                    {
                        for (j = 0; j < jindex + 1; j++)
                        {
                            if (allrecord[readrecordtype].recorddata.Count <= j || allrecord[readrecordtype].recorddata[j] == null)
                            {
                                recorddataclass newrecord2 = new recorddataclass();
                                allrecord[readrecordtype].recorddata.Add(newrecord2);
                            }
                        }

                    }
                    allrecord[readrecordtype].recorddata[jindex].recordid = recvrecordid;
                }
                if (jindex >= 0)
                {
                    // Pads the row's values with empty strings so the field number is a valid
                    // index; an existing value is overwritten in place.
                    if (allrecord[readrecordtype].recorddata[jindex].fielddata.Count <= recvfieldname)
                    {
                        for (j = 0; j < recvfieldname + 1; j++)
                        {
                            if (allrecord[readrecordtype].recorddata[jindex].fielddata.Count <= j || allrecord[readrecordtype].recorddata[jindex].fielddata[j] == null)
                            {
                                allrecord[readrecordtype].recorddata[jindex].fielddata.Add(string.Empty);
                            }
                        }
                    }
                    allrecord[readrecordtype].recorddata[jindex].fielddata[recvfieldname] = "" + recvstr;



                    // Remembered for the next group's new-row checks.
                    lastfieldname = recvfieldname;
                    lastrecordid = recvrecordid;
                    findjrecorddata = jindex;
                }
            }
        }
    }

    /// <summary>
    /// Reads groups of four cells: record type, field number, name, unit. A negative field number
    /// names the record itself and sets its runtype; otherwise the name and unit fill that field's
    /// slots. recvdata must not be null.
    /// </summary>
    public static void recvrecordname(string recvdata)
    {
        string[] recordnamestr = recvdata.Split(',');

        int recordtype = -1;

        int j = 0;

        int i = 0;

        int doi = 0;
        for (doi = 0; doi < recordnamestr.Length; doi += 4)
        {
            i = doi;
           

            if (i == 0)
            {

                Debug.Log("recordtype:" + recordnamestr[i]);
                // Same first-character strip as in recvrecord, done with Substring.
                if (recordnamestr[i].Length > 1)
                {
                    int charvalue = (int)recordnamestr[i][0];
                    if (charvalue > 255)
                    {
                        recordnamestr[i] = recordnamestr[i].Substring(1);
                        charvalue = (int)recordnamestr[i][0];

                    }
                }
            }

            // A non-numeric cell parses as record type 0.
            int.TryParse(recordnamestr[i], out recordtype);

            // Pads allrecordname up to this type, setting each new entry's recordtype to its
            // position.
            if (allrecordname.Count <= recordtype || allrecordname[recordtype] == null)
            {
                for (j = 0; j < recordtype + 1; j++)
                {
                    if (allrecordname.Count <= j || allrecordname[j] == null)
                    {
                        
                        allrecordname.Add(new recordnameclass());
                       

                        allrecordname[j].recordtype = j;
                        Debug.Log("j:" + j + "," + allrecordname[j]);
                    }
                }
                allrecordname[recordtype].recordtype = recordtype;
            }
            int fieldname = 0;
            string fieldnamestr = string.Empty;
            string unitstr = string.Empty;
            // A trailing group with fewer than three cells is ignored; a missing unit stays empty.
            if (i + 2 >= recordnamestr.Length)
            {
                break;
            }
            int.TryParse(recordnamestr[i + 1], out fieldname);
            fieldnamestr = "" + recordnamestr[i + 2];
            if (i + 3 < recordnamestr.Length)
            {
            unitstr = "" + recordnamestr[i + 3];
            }
            // The group 3,-2,name gives record 3 that name and runtype -2, and since -2 equals
            // footruntype, footrecordtype becomes 3.
            if (fieldname < 0)
            {
                allrecordname[recordtype].recordname = "" + fieldnamestr;
                allrecordname[recordtype].runtype = fieldname;
                Debug.Log("runtype:" + allrecordname[recordtype].runtype + ",recordtype:" + recordtype);
                if (allrecordname[recordtype].runtype == footruntype)
                {
                    Debug.Log("runtype:" + allrecordname[recordtype].runtype + ",footrecordtype:" + recordtype);
                    footrecordtype = recordtype;
                }
               
            }
            else
            {

                // Pads fieldname and unit together so both lists keep the same length and the
                // field number indexes each.
                if (allrecordname[recordtype].fieldname.Count <= fieldname || allrecordname[recordtype].fieldname[fieldname] == null)
                {
                    if (allrecordname[recordtype].fieldname.Count <= fieldname)
                    {
                        for (j = 0; j < fieldname + 1; j++)
                        {
                            if (allrecordname[recordtype].fieldname.Count <= j || allrecordname[recordtype].fieldname[j] == null)
                            {
                                allrecordname[recordtype].fieldname.Add(string.Empty);
                                allrecordname[recordtype].unit.Add(string.Empty);

                            }
                        }
                    }
                }
                allrecordname[recordtype].fieldname[fieldname] = "" + fieldnamestr;
                allrecordname[recordtype].unit[fieldname] = "" + unitstr;
                 
            }


        }

        

    }
}
