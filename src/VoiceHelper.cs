/*
 * Run-length codec for audio samples rounded to one decimal place. Compress turns each sample into
 * a one-byte code and writes runs as value, count, value, count and so on, ending with a count.
 * UnCompress reads even bytes as values and odd bytes as counts and expands them back to floats.
 * The codes can only represent magnitudes from 0.0 to 1.9.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
public class VoiceHelper
{

     public static byte[] Compress(  float[] samples , int actualLen)
    {
        List<byte> buffers = new List<byte>();

        byte bytes = 0;

        byte value = 0;

        string currValue = string.Empty;

        int totalLen = samples.Length;

        // samples must hold at least one element, because the first one is encoded before
        // actualLen is checked.
        currValue = samples[0].ToString("F1");

        bytes = GetByte(currValue);

        string oldValue = currValue;

        buffers.Add( bytes );

        int count = 1;

        for (int i = 1; i < totalLen; i++)
        {
          
            if (i >= actualLen)
                break;

            bytes = 0;

            currValue = samples[i].ToString( "F1" );

            bytes = GetByte( currValue);

           
            // A new run starts when the rounded value changes or the count reaches 255, the most a
            // count byte holds; for example, [0.0, 0.0, 0.5] gives 0x00, 2, 0x05, 1.
            if (!oldValue.Equals(currValue) || count == 255)
            {
                value = (byte)(count);
                buffers.Add( value );

                buffers.Add( bytes );

                oldValue = currValue;
                count = 1;
             
              

             
            }
            else
            {
                count++;
            }
          
           
           
        }

        // Closes the last run, so the output always has an even length.
        buffers.Add((byte)count);
      
        return buffers.ToArray();

    }

    /// <summary>
    /// Packs a one-decimal string into bits: 0x20 for a leading minus, 0x10 for a units digit of 1,
    /// and the low bits for the tenths digit; "-0.3" gives 0x23.
    /// </summary>
    static byte GetByte( string str)
    {
        int start = 0;
        byte value = 0;
        if (str[0] == '-')
        {
            start = 1;
            value |= 0x20;

        }
        else
        {
            start = 0;

        }

        if (str[start] == '1')
        {
          
            value |= 0x10;
        }

        // Skips the units digit and the decimal separator to reach the tenths digit.
        start += 2;

       
        value |= byte.Parse(str[start].ToString());
        return value;
    }
  

    public static float[] UnCompress(byte[] data)
    {
        List<float> samples = new List<float>();

        int totalLen = data.Length;

        float currValue = 0;

        string str = string.Empty;

        int currCount = 0;

        for (int i = 0; i < totalLen; i++)
        {
            if (i % 2 == 0)
            {
              
                currValue = 0;


                str = string.Empty;

                if ( ( data[i] & 0x20)  == 0x20)
                {
                    str = "-";
                    
                }

                if ((data[i] & 0x10) == 0x10)
                {
                    str += "1.";
                }
                else
                {
                    str += "0.";
                }


                // The low four bits hold the tenths digit, so 0x23 rebuilds "-0.3".
                str += (data[i] & 0x0f).ToString();
                currValue = float.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                currCount = data[i];

                for (int j = 0; j < currCount; j++)
                {
                    samples.Add(currValue);
                    
                }
            }
           
        }
        return samples.ToArray();
    }
}
