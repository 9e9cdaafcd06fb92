/*
 * Splits text into lines on CRLF if it appears anywhere, else on LF, dropping empty lines.
 */
using UnityEngine;

public class Util
{
    public static string[] split_data(string data)
    {
        string splitStr;
        if(data.Contains("\r\n")){
            splitStr = "\r\n";
        }else{
            splitStr = "\n";
        }

        return data.Split(new string[] {splitStr}, System.StringSplitOptions.RemoveEmptyEntries);
    }
}
