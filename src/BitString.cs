/*
 * Pairs an integer value with an integer length as serializable fields.
 */
using System;
[System.Serializable]
 public class BitString
{
     public int len;
   public int val;
}
