/*
 * Loads a comma-separated table from Resources into a static jagged array, one row per line.
 * ReadExcel then returns one cell, so OpenExcel must run first.
 */
using UnityEngine;

public class ExcelRead : MonoBehaviour {
    //EX: 
    //x:  表格列数
    //y:  表格行数
    public static string[][] AtOpenExcel;//存储读取后的表格数据

    //打开数值表
    public static void OpenExcel(string fileName)
    {
        TextAsset ta = Resources.Load(fileName,typeof(TextAsset)) as TextAsset;

        string[] lines = ta.text.Split ('\r');
        
        AtOpenExcel = new string[lines.Length][];
        
        for(int i =0; i< lines.Length; i++)
        {
            AtOpenExcel[i] = lines[i].Split(',');
            if (i != 0)
            {
                // Splitting on \r leaves every later row starting with \n; e.g. "a,b\r\nc,d" gives
                // "\nc", cleaned here to "c".
                AtOpenExcel[i][0] = AtOpenExcel[i][0].Replace("\n", string.Empty);
            }
        }
    }

    //读取excel指定坐标的文本
    //X：列数
    //Y：行数
    public static string ReadExcel(int X , int Y)
    {
        // An X or Y past the table's end returns an empty string.
        if (Y >= AtOpenExcel.Length || X >= AtOpenExcel[Y].Length)
        {
            return string.Empty;
        }
        else
        {
            return AtOpenExcel[Y][X];
        }
    }


}
