// Stand-in for QBFC13Lib's value objects: one class holds a value of any of the value types. As a
// reference it holds the full name of what it names, and is its own FullName.
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace QBFC13Lib {
    public class QBValue : IQBStringType, IQBIDType, IQBBoolType, IQBIntType, IQBPercentType, IQBAmountType,
        IQBQuanType, IQBPriceType, IQBDateType, IQBENActiveStatusType, IQBBaseRef {
        public QBValue() {
        }

        public QBValue(object value) {
            Value = value;
        }

        public object Value { get; private set; }

        public IQBStringType FullName {
            get { return this; }
        }

        public void SetValue(string value) {
            Value = value;
        }

        public void SetValue(double value) {
            Value = value;
        }

        public void SetValue(DateTime value) {
            Value = value;
        }

        public void SetValue(ENActiveStatus value) {
            Value = value;
        }

        public string GetValue() {
            return Value == null ? null : Convert.ToString(Value, CultureInfo.InvariantCulture);
        }

        bool IQBBoolType.GetValue() {
            return Convert.ToBoolean(Value, CultureInfo.InvariantCulture);
        }

        int IQBIntType.GetValue() {
            return Convert.ToInt32(Value, CultureInfo.InvariantCulture);
        }

        double IQBPercentType.GetValue() {
            return Convert.ToDouble(Value, CultureInfo.InvariantCulture);
        }
    }

    // Reads a plain JSON value of the company file into a QBValue wherever a value type is declared.
    internal class QBValueConverter : JsonConverter {
        public override bool CanWrite {
            get { return false; }
        }

        public override bool CanConvert(Type objectType) {
            return objectType.IsInterface && objectType.IsAssignableFrom(typeof(QBValue));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            return reader.Value == null ? null : new QBValue(reader.Value);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            throw new NotSupportedException();
        }
    }
}
