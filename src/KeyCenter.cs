/*
 * Names PlayerPrefs keys as string constants. ResetAll erases every PlayerPrefs entry and then
 * calls Init, whose body is empty, as are ShowAllValues.
 */
using UnityEngine;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using ZendaRa;

public class KeyCenter
{
    public static string GUIDE_IS_OVER = "GUIDE_IS_OVER";

    public static string FIRST_PURCHASE_IS_OVER = "FIRST_PURCHASE_IS_OVER";


    public static void ResetAll()
    {
        PlayerPrefs.DeleteAll();
        KeyCenter.Init();
    }

    public static void Init()
    {

    }

    public static void ShowAllValues()
    {

    }
}
