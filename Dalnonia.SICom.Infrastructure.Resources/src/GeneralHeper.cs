/*
 * Formats only the time of day as a fixed-width 24-hour stamp, joined by separators from General;
 * the date is dropped.
 */
using System;
using System.Linq;
using System.Text;

namespace Dalnonia.SICom.Infrastructure.Resources
{
    public static class GeneralHeper
    {
        public static string LastTimeStamp(DateTime dateTime)
        {
            StringBuilder sb = new StringBuilder();
            // Hour runs 0 to 23, so 9 becomes "09".
            sb.Append(dateTime.Hour.ToString().PadLeft(2, '0'));
            sb.Append(General.SeparatorItemTime);
            sb.Append(dateTime.Minute.ToString().PadLeft(2, '0'));
            sb.Append(General.SeparatorItemTime);
            sb.Append(dateTime.Second.ToString().PadLeft(2, '0'));
            sb.Append(General.SeparatorMilisecond);
            // Milliseconds pad to three digits, so 42 becomes "042".
            sb.Append(dateTime.Millisecond.ToString().PadLeft(3, '0'));
            return sb.ToString();
        }
    }
}
