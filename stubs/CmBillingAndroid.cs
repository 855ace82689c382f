// Stand-in for the billing service (CmBillingAndroid). It never takes a payment: every DoBilling
// answers unpaid, sending "<index>|0" to the callback method on the callback object. Only a
// test's own call to AnswerPaidOnce makes the next answer paid. ExitWithUI quits, ShowMoreGames
// prints a line, IsMusicEnabled answers true.
using UnityEngine;

public class CmBillingAndroid
{
    public static readonly CmBillingAndroid Instance = new CmBillingAndroid();
    bool paidOnce;

    /// <summary>For tests only: the next DoBilling answers paid.</summary>
    public void AnswerPaidOnce() { paidOnce = true; }

    public void InitializeApp() { }
    public bool IsMusicEnabled() { return true; }
    public void ExitWithUI() { Application.Quit(); }
    public void ShowMoreGames() { Debug.Log("billing: more games"); }

    public void DoBilling(bool useSms, bool repeated, string index, string data, string callbackObject, string callbackMethod)
    {
        var answer = index + "|" + (paidOnce ? "1" : "0");
        paidOnce = false;
        Debug.Log("billing: " + index + " -> " + answer);
        var target = GameObject.Find(callbackObject);
        if (target != null) target.SendMessage(callbackMethod, answer);
    }
}
