/*
 * Stand-in for the app store's in-app billing: asked to sell a product, it writes one line saying
 * the purchase was not paid and answers false. No store or payment is reached and nothing is
 * unlocked; a billing service is not rebuilt here.
 */
using System;

public static class AppStore
{
    /// <summary>Asks the player to pay price for product; true once paid, which this stand-in never is.</summary>
    public static bool Buy(string product, int price)
    {
        Console.WriteLine("[store] " + product + " for " + price + "$: not paid");
        return false;
    }
}
