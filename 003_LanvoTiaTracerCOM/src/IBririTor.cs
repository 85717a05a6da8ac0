/*
 * Declares the dual COM interface that BririTor implements, so clients can bind early through the
 * vtable or late through IDispatch.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace LanvoTia.Tracer.COM
{
    [Guid("FAD721A5-F3AA-45d8-98B7-8096AD99FED1")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Description("LanvoTia's BririTor")]
    public interface IBririTor
    {
        /// <summary>
        /// Fixed DispIds keep late-bound callers' member lookups stable; both properties are
        /// write-only, so clients cannot read them back.
        /// </summary>
        [DispId(1)]
        void Init(string server, int port);

        [DispId(2)]
        string ApplicationName
        {
            set;
        }

        [DispId(3)]
        void Write(string s1);

        [DispId(4)]
        void WriteLine(string s1);

        [DispId(5)]
        void Indent();

        [DispId(6)]
        void Unindent();

        [DispId(7)]
        int IndentSize
        {
            set;
        }

    }
}
