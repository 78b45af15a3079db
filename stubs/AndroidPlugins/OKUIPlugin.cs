// Stand-in for the native-UI plug-in's Java class com.telnorel.mmokuilib.MMOKUIPlugin. There is no
// screen: a picker that the game opens stays open until the device answers it, which the host (its
// `pick` command) or a test does through Pick and Cancel. The answer goes by UnitySendMessage to
// the callback object: onMMDrumPickerPicked(index) or onMMDrumPickerCanceled(defaultIndex), and
// onMMDatePicked("yyyy/MM/dd") or onMMDateCanceled(defaultDate). The dialog's callback method is
// not to be seen from the code, so the dialog answers nothing.
using System;
using System.Globalization;

namespace AndroidPlugins
{
    public static class OKUIPlugin
    {
        internal const string JavaClass = "com.telnorel.mmokuilib.MMOKUIPlugin";
        const string DateFormat = "yyyy/MM/dd";

        /// <summary>A native picker on the screen: a drum with its items, or a date picker.</summary>
        public sealed class Picker
        {
            public string CallbackObjectName;
            /// <summary>The drum's items; null for the date picker.</summary>
            public string[] Items;
            /// <summary>The drum's default index, or the date picker's default date.</summary>
            public string Default;
            public int MinYear, MaxYear;
        }

        /// <summary>The picker that waits for an answer; null when none is open.</summary>
        public static Picker Open { get; private set; }

        public static void showDialog(string title, string message, string yesText, string noText, string callbackObjectName) { }

        public static void showDatePicker(string doneTitle, string cancelTitle, int minYear, int maxYear, string defaultDate, string callbackObjectName)
        {
            Open = new Picker { CallbackObjectName = callbackObjectName, Default = defaultDate, MinYear = minYear, MaxYear = maxYear };
        }

        public static void showDrumPicker(string doneTitle, string cancelTitle, string[] items, int defaultIndex, string callbackObjectName)
        {
            Open = new Picker { CallbackObjectName = callbackObjectName, Items = items, Default = defaultIndex.ToString() };
        }

        /// <summary>Picks a value in the open picker: an item's index on a drum, a date ("yyyy/MM/dd")
        /// within the picker's years on the date picker. A value that the picker does not offer is
        /// refused with an ArgumentException, and the picker stays open.</summary>
        public static void Pick(string value)
        {
            Picker picker = Open;
            if (picker == null) throw new InvalidOperationException("no picker is open");
            string method;
            if (picker.Items != null)
            {
                int index;
                if (!int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out index) || index >= picker.Items.Length)
                    throw new ArgumentException("no item " + value + " on the drum");
                value = index.ToString(CultureInfo.InvariantCulture);
                method = "onMMDrumPickerPicked";
            }
            else
            {
                DateTime date;
                if (!DateTime.TryParseExact(value, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                    || date.Year < picker.MinYear || date.Year > picker.MaxYear)
                    throw new ArgumentException("no date " + value + " in " + picker.MinYear + "-" + picker.MaxYear);
                method = "onMMDatePicked";
            }
            Open = null;
            UnityPlayer.UnitySendMessage(picker.CallbackObjectName, method, value);
        }

        /// <summary>Closes the open picker as its cancel button does.</summary>
        public static void Cancel()
        {
            Picker picker = Open;
            if (picker == null) throw new InvalidOperationException("no picker is open");
            Open = null;
            UnityPlayer.UnitySendMessage(picker.CallbackObjectName, picker.Items != null ? "onMMDrumPickerCanceled" : "onMMDateCanceled", picker.Default);
        }
    }
}
