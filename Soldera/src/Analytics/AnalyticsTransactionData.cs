namespace Analytics
{
    public class AnalyticsTransactionData : AnalyticsEventData
    {
        public const string PARAMETER_SKU = "PARAMETER_SKU";
        public const string PARAMETER_PRICE = "PARAMETER_PRICE";
        public const string PARAMETER_CURRENCY = "PARAMETER_CURRENCY";
        public const string PARAMETER_RECEIPT = "PARAMETER_RECEIPT";
        public const string PARAMETER_SIGNATURE = "PARAMETER_SIGNATURE";
        public const string PARAMETER_VALIDATED = "PARAMETER_VALIDATED";

        /// <summary>
        /// Always creates an unvalidated purchase with no receipt or signature.
        /// </summary>
        public static AnalyticsTransactionData Create(string sku, string price, string currency, bool validate)
        {
            return Create(sku, price, currency, null, null, false);
        }

        public static AnalyticsTransactionData Create(string sku, string price, string currency, string receipt, string signature, bool isValidated)
        {
            AnalyticsTransactionData data = new AnalyticsTransactionData();
            data.AddParameter(PARAMETER_SKU, sku);
            // Price arrives as text and is stored as a decimal, which is the type the senders
            // unbox it as. The text is written in the culture of the device that made it, so a
            // comma is read as the decimal point; it throws on null or malformed text.
            data.AddParameter(PARAMETER_PRICE, decimal.Parse(price.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture));
            data.AddParameter(PARAMETER_CURRENCY, currency);
            // Receipt and signature are stored only when given, so ContainsParameter reports them
            // absent otherwise.
            if (receipt != null)
            {
                data.AddParameter(PARAMETER_RECEIPT, receipt);
            }
            if (signature != null)
            {
                data.AddParameter(PARAMETER_SIGNATURE, signature);
            }
            data.AddParameter(PARAMETER_VALIDATED, isValidated);

            return data;
        }

        public bool IsValidated()
        {
            // A purchase with no validation flag counts as not validated.
            object value = GetParameterValue(PARAMETER_VALIDATED);
            if (value == null)
            {
                return false;
            }
            return (bool) value;
        }
    }
}
