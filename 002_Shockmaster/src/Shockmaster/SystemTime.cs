/*
 * Sets the device clock by copying each part of a DateTime into a sequential SYSTEMTIME struct and
 * passing it by reference to SetLocalTime in coredll.dll, so the value is taken as local time.
 */
using System;
using System.Runtime.InteropServices;

namespace Shockmaster
{
    /// <summary>
    /// Sets the device clock through the Windows CE system call.
    /// </summary>
    public static class SystemTime
    {
        /// <summary>
        /// Sequential layout keeps the eight two-byte fields in the declared order, which is the
        /// order the native SYSTEMTIME uses.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        [DllImport("coredll.dll")]
        private static extern bool SetLocalTime(ref SYSTEMTIME lpSystemTime);

        public static void SetTime(DateTime NewTime)
        {
            SYSTEMTIME st = new SYSTEMTIME();
            st.wYear = (ushort)NewTime.Year;
            st.wMonth = (ushort)NewTime.Month;
            // DayOfWeek casts to 0 for Sunday through 6 for Saturday.
            st.wDayOfWeek = (ushort)NewTime.DayOfWeek;
            st.wDay = (ushort)NewTime.Day;
            st.wHour = (ushort)NewTime.Hour;
            st.wMinute = (ushort)NewTime.Minute;
            st.wSecond = (ushort)NewTime.Second;
            st.wMilliseconds = (ushort)NewTime.Millisecond;
            // The struct goes by reference because the native call takes a pointer to it.
            SetLocalTime(ref st);
        }
    }
}
