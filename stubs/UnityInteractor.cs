// Stand-in for the bridge to the device's services (ads, leaderboards, store, more games, quit prompt),
// which are not rebuilt here: it prints each request, and the store answers every purchase unpaid.
using UnityEngine;

public class UnityInteractor
{
    public delegate void CallBackDel(string str);

    // Only a test's own call sets this, to have the store answer paid.
    public static bool mbAnswerPaid;

    public static void Send(eInteractionType type, string str1, string str2, CallBackDel callBack)
    {
        Debug.Log(("Service: " + type + " " + str1 + " " + str2).TrimEnd());
        if (type == eInteractionType.eIN_APP_PURCHASE)
        {
            callBack("InApp," + str1 + "," + (mbAnswerPaid ? "TRUE" : "FALSE"));
        }
    }
}
