// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV4 and its hit builders): no tracking
// service here, so each hit, and the start and stop of the session, is printed on one line.
using System.Globalization;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public enum DebugMode { ERROR, WARNING, INFO, VERBOSE }

    public string androidTrackingCode, otherTrackingCode, bundleIdentifier, bundleVersion;
    public int dispatchPeriod, sampleFrequency;
    public DebugMode logLevel;
    public bool anonymizeIP, dryRun;

    /// <summary>
    /// Each hit is only printed here. The plug-in sends hits to the Google Analytics service, but
    /// none of the tracking codes, dispatchPeriod, sampleFrequency, anonymizeIP or dryRun fields is
    /// read in this stub.
    /// </summary>
    static void Hit(string text) { Engine.Out.WriteLine("Analytics " + text); }
    static string Num(double d) { return d.ToString(CultureInfo.InvariantCulture); }

    public void StartSession() { Hit("session start " + bundleIdentifier + " " + bundleVersion); }
    public void StopSession() { Hit("session stop"); }
    public void LogScreen(string title) { Hit("screen \"" + title + "\""); }
    public void LogEvent(string category, string action, string label, long value)
    {
        Hit("event \"" + category + "\" \"" + action + "\" \"" + label + "\" " + value);
    }
    public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode)
    {
        Hit("transaction " + transID + " \"" + affiliation + "\" " + Num(revenue) + " " + Num(tax) + " " + Num(shipping) + " " + currencyCode);
    }
    public void LogTransaction(TransactionHitBuilder builder)
    {
        // Tax is always passed as 0 because this builder keeps no tax, unlike the plug-in's
        // builder, which has SetTax.
        LogTransaction(builder.id, builder.affiliation, builder.revenue, 0, builder.shipping, builder.currency);
    }
    public void LogItem(ItemHitBuilder builder)
    {
        Hit("item " + builder.id + " \"" + builder.name + "\" " + builder.sku + " " + Num(builder.price) + " x" + builder.quantity + " " + builder.currency);
    }
}

public class TransactionHitBuilder
{
    internal string id, affiliation, currency;
    internal double revenue, shipping;

    public TransactionHitBuilder SetTransactionID(string value) { id = value; return this; }
    public TransactionHitBuilder SetAffiliation(string value) { affiliation = value; return this; }
    public TransactionHitBuilder SetRevenue(double value) { revenue = value; return this; }
    public TransactionHitBuilder SetShipping(double value) { shipping = value; return this; }
    public TransactionHitBuilder SetCurrencyCode(string value) { currency = value; return this; }
}

public class ItemHitBuilder
{
    internal string id, name, sku, currency;
    internal double price;
    internal long quantity;

    public ItemHitBuilder SetTransactionID(string value) { id = value; return this; }
    public ItemHitBuilder SetName(string value) { name = value; return this; }
    public ItemHitBuilder SetSKU(string value) { sku = value; return this; }
    public ItemHitBuilder SetPrice(double value) { price = value; return this; }
    public ItemHitBuilder SetQuantity(long value) { quantity = value; return this; }
    public ItemHitBuilder SetCurrencyCode(string value) { currency = value; return this; }
}
