/*
 * Declares the Windows Script Host shortcut object as an embedded COM interop interface for
 * reading and setting a shortcut's target, arguments, description and icon, then writing it with
 * Save. Calls go through vtable slots in declaration order. The _VtblGap members fill the slots of
 * members this program leaves out, so the declared members keep their own slot positions.
 * TypeIdentifier with the Guid lets the runtime treat this local declaration as the same type as
 * the library's interface.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

#pragma warning disable CS0108
#pragma warning disable CS1591
#pragma warning disable CS1573

namespace IWshRuntimeLibrary
{
    /// <summary>
    /// The Shortcut object represents a shortcut, which is a short-cut to an application, file, folder, or Internet document.
    /// </summary>
    [ComImport]
    [DefaultMember("FullName")]
    [Guid("f935dc23-1cf0-11d0-adb9-00c04fd58a0b")]
    [TypeIdentifier]
    public interface IWshShortcut
    {
        /// <summary>
        /// Read-only, with no setter. Its DispId 0 matches the DefaultMember attribute on the
        /// interface.
        /// </summary>
        [DispId(0)]
        string FullName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Strings cross the COM boundary as BSTR in both directions, for the getter's return value
        /// and the setter's parameter.
        /// </summary>
        [DispId(1000)]
        string Arguments
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1000)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1000)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1001)]
        string Description
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1001)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1001)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        // Hotkey (get and set): slots this program doesn't call.
        void _VtblGap1_2();

        /// <summary>
        /// The member order here must stay as declared. Moving a member or dropping a gap
        /// placeholder would make calls land on another member's slot.
        /// </summary>
        [DispId(1003)]
        string IconLocation
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1003)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1003)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        // RelativePath (set): a slot this program doesn't call.
        void _VtblGap2_1();

        /// <summary>
        /// Like the other string properties, it has a getter and a setter, both in the same slot
        /// order as the COM interface.
        /// </summary>
        [DispId(1005)]
        string TargetPath
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1005)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1005)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        // WindowStyle, WorkingDirectory (get and set) and Load: slots this program doesn't call.
        void _VtblGap3_5();

        /// <summary>
        /// A shortcut file on disk changes only when Save is called. Values given to the setters
        /// before that stay in the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2001)]
        void Save();
    }
}
