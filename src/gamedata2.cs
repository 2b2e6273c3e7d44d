using UnityEngine;
using System;
using System.Collections.Generic;

public class recordnameclass
{
    public string recordname = string.Empty;

    public List<string> fieldname = new List<string>();
    public int runtype;
    public int recordtype;
    public List<string> unit = new List<string>();
}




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
    static public int footruntype=-2;
    static public int footrecordtype=-2;
    static public int needvaluefieldnum=1;// In a "field,value" pair list the value sits this many cells after its field number.
    public static void delrecord(int delrecordtype)
    {
        int j = 0;
        for (j = 0; j < allrecord.Count; j++)
        {
            if (allrecord[j] != null && ((recordclass)(allrecord[j])).recordtype == delrecordtype)
            {
                ((recordclass)(allrecord[j])).recorddata = null;
                allrecord[j] = null;
                break;
            }
        }
    }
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
        int recvfieldname2 = -1;
        int recvfieldname3 = -1;

        for (doi = 0; doi < recvdata2.Length; doi += 4)
        {
            i = doi;
            if (i == 0 && recvdata2[i].Length > 1)
            {
                int charvalue = (int)recvdata2[i][0];

                Debug.Log("charvalue:" + charvalue);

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
            int.TryParse(recvdata2[i], out readrecordtype0);

            if (i == 0)
            {

                Debug.Log("recvdata2[0]:" + recvdata2[0] + "," + recvdata2[i].Length + ",readrecordtype:" + readrecordtype0);
            }

            if (readrecordtype0 < 0)
            {

                return;
            }
            else
            {
                readrecordtype = readrecordtype0;
            }
           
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

                        
                        ((recordclass)(allrecord[j])).recordtype = j;

                    }
                }
                allrecord[readrecordtype] = new recordclass();
                ((recordclass)(allrecord[readrecordtype])).recordtype = readrecordtype;
            }

           
            recvrecordid = 0;
            recvfieldname = 0;
            string recvstr = string.Empty;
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
           
            if (recvfieldname >= 0)
            {
                jindex = -1;

                for (j = 0; j < ((recordclass)(allrecord[readrecordtype])).recorddata.Count; j++)
                {
                    if (((recorddataclass)(((recordclass)(allrecord[readrecordtype])).recorddata[j])).recordid == recvrecordid)
                    {
                        jindex = j;

                        break;
                    }
                }
                if (jindex >= 0 && jindex < findjrecorddata)
                {
                    jindex = findjrecorddata;
                }
                if (jindex == findjrecorddata && recvrecordid == recvfieldname2 && recvfieldname < recvfieldname3)
                {
                    jindex = -1;

                }
                if (jindex == findjrecorddata && recvfieldname == 0 && recvfieldname < recvfieldname3)
                {
                    jindex = -1;


                }
                if (jindex < 0)
                {
                    jindex = ((recordclass)(allrecord[readrecordtype])).recorddata.Count;

                    if (((recordclass)(allrecord[readrecordtype])).recorddata.Count <= jindex)
                    {
                        for (j = 0; j < jindex + 1; j++)
                        {
                            if (((recordclass)(allrecord[readrecordtype])).recorddata.Count <= j || ((recordclass)(allrecord[readrecordtype])).recorddata[j] == null)
                            {
                                recorddataclass newrecord2 = new recorddataclass();
                                ((recordclass)(allrecord[readrecordtype])).recorddata.Add(newrecord2);
                            }
                        }

                    }
                    ((recorddataclass)(((recordclass)(allrecord[readrecordtype])).recorddata[jindex])).recordid = recvrecordid;
                }
                if (jindex >= 0)
                {
                    if (((recorddataclass)(((recordclass)(allrecord[readrecordtype])).recorddata[jindex])).fielddata.Count <= recvfieldname)
                    {
                        for (j = 0; j < recvfieldname + 1; j++)
                        {
                            if (((recorddataclass)(((recordclass)(allrecord[readrecordtype])).recorddata[jindex])).fielddata.Count <= j || ((recorddataclass)(((recordclass)(allrecord[readrecordtype])).recorddata[jindex])).fielddata[j] == null)
                            {
                                ((recorddataclass)(((recordclass)(allrecord[readrecordtype])).recorddata[jindex])).fielddata.Add(string.Empty);
                            }
                        }
                    }
                    ((recorddataclass)(((recordclass)(allrecord[readrecordtype])).recorddata[jindex])).fielddata[recvfieldname] = "" + recvstr;



                    recvfieldname3 = recvfieldname;
                    recvfieldname2 = recvrecordid;
                    findjrecorddata = jindex;
                }
            }
        }
    }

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
           

            int recordtype0 = 0;
            if (i == 0)
            {

                Debug.Log("recordtype:" + recordnamestr[i]);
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

            int.TryParse(recordnamestr[i], out recordtype0);

            recordtype = recordtype0;

            if (allrecordname.Count <= recordtype || allrecordname[recordtype] == null)
            {
                for (j = 0; j < recordtype + 1; j++)
                {
                    if (allrecordname.Count <= j || allrecordname[j] == null)
                    {
                        
                        allrecordname.Add(new recordnameclass());
                       

                        ((recordnameclass)(allrecordname[j])).recordtype = j;
                        Debug.Log("j:" + j + "," + allrecordname[j]);
                    }
                }
                ((recordnameclass)(allrecordname[recordtype])).recordtype = recordtype;
            }
            int fieldname = 0;
            string fieldnamestr = string.Empty;
            string unitstr = string.Empty;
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
            if (fieldname < 0)
            {
                ((recordnameclass)(allrecordname[recordtype])).recordname = "" + fieldnamestr;
                ((recordnameclass)(allrecordname[recordtype])).runtype = fieldname;
                Debug.Log("runtype:" + ((recordnameclass)(allrecordname[recordtype])).runtype + ",recordtype:" + recordtype);
                if (((recordnameclass)(allrecordname[recordtype])).runtype == footruntype)
                {
                    Debug.Log("runtype:" + ((recordnameclass)(allrecordname[recordtype])).runtype + ",footrecordtype:" + recordtype);
                    footrecordtype = recordtype;
                }
               
            }
            else
            {

                if (((recordnameclass)(allrecordname[recordtype])).fieldname.Count <= fieldname || ((recordnameclass)(allrecordname[recordtype])).fieldname[fieldname] == null)
                {
                    if (((recordnameclass)(allrecordname[recordtype])).fieldname.Count <= fieldname)
                    {
                        for (j = 0; j < fieldname + 1; j++)
                        {
                            if (((recordnameclass)(allrecordname[recordtype])).fieldname.Count <= j || ((recordnameclass)(allrecordname[recordtype])).fieldname[j] == null)
                            {
                                ((recordnameclass)(allrecordname[recordtype])).fieldname.Add(string.Empty);
                                ((recordnameclass)(allrecordname[recordtype])).unit.Add(string.Empty);

                            }
                        }
                    }
                }
                ((recordnameclass)(allrecordname[recordtype])).fieldname[fieldname] = "" + fieldnamestr;
                ((recordnameclass)(allrecordname[recordtype])).unit[fieldname] = "" + unitstr;
                 
            }


        }

        

    }
}
