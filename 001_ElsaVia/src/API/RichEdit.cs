using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace ElsaVia.API
{
	/// <summary>
	/// Declarations for driving a rich edit control through its OLE interface and its window
	/// messages.
	/// </summary>
	internal class RichEdit
	{
		/// <summary>
		/// Both bounds are unsigned, so an end-of-document value of -1 has to be written as
		/// 0xFFFFFFFF.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct CHARRANGE
		{
			// First character of range (0 for start of doc)
			internal UInt32 cpMin;

			// Last character of range (-1 for end of doc)
			internal UInt32 cpMax;
		}

		/// <summary>
		/// The values are implicitly 0 to 4 in declaration order. GetClipboardData marshals them as
		/// unsigned 32-bit, so inserting a member shifts every later code.
		/// </summary>
		internal enum ClipboardDataFlags
		{
			RECO_PASTE, 
			RECO_DROP,  
			RECO_COPY,  
			RECO_CUT,   
			RECO_DRAG   
		}

		/// <summary>
		/// Method order is vtable slot order and must not change.
		/// </summary>
		[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0000000d-0000-0000-C000-000000000046")]
		internal interface IEnumSTATSTG
		{
			/// <summary>
			/// The HRESULT comes back as uint. pceltFetched tells how many entries of rgelt were
			/// filled.
			/// </summary>
			[PreserveSig]
			uint Next(
				uint celt,
				[MarshalAs(UnmanagedType.LPArray), Out] System.Runtime.InteropServices.ComTypes.STATSTG[] rgelt,
				out uint pceltFetched);

			void Skip(
				uint celt);

			void Reset();

			[return: MarshalAs(UnmanagedType.Interface)]
			IEnumSTATSTG Clone();
		}

		/// <summary>
		/// Member order is vtable slot order. Only GetObjectCount and GetLinkCount return their
		/// value directly. Every other method turns a failing HRESULT into an exception.
		/// </summary>
		[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("00020D00-0000-0000-C000-000000000046")]
		internal interface IRichEditOle
		{
			// Get an IOleClientSite interface pointer that describes the
			//  container's client site 
			void GetClientSite(out OLE.IOleClientSite lplpolesite);

			// Get a count of the number of OLE objects
			[PreserveSig]
			int GetObjectCount();

			// Get a count of the number of linked OLE objects
			[PreserveSig]
			int GetLinkCount();

			// Get the OLEOBJECT structure for an OLE object given its index
			//  in the container 
			void GetObject(
				int iob,
				ref REOBJECT lpreobject,
				[MarshalAs(UnmanagedType.U4)] ObjectOptions flags);

			// Insert a new OLE object into the container 
			void InsertObject([In] ref REOBJECT lpreobject);

			// Convert an OLE object to a new class 
			void ConvertObject(int iob, ref Guid rclsidNew, [MarshalAs(UnmanagedType.LPStr)] string lpstrUserTypeNew);

			// Activate an OLE object in the container 
			void ActivateAs(ref Guid rclsid, ref Guid rclsidAs);

			// Set host container application and document object names 
			void SetHostNames(
				[MarshalAs(UnmanagedType.LPStr)] string lpstrContainerApp,
				[MarshalAs(UnmanagedType.LPStr)] string lpstrContainerObj);

			// Set the link availability of an OLE object 
			void SetLinkAvailable(int iob, bool fAvailable);

			// Set the display aspect of an OLE object 
			void SetDvaspect(int iob, UInt32 dvaspect);

			// Tell the container to release its storage pointer for an OLE object 
			void HandsOffStorage(int iob);

			// Tell the container to save an OLE object 
			void SaveCompleted(int iob, [MarshalAs(UnmanagedType.IUnknown)] Object lpstg);

			// Tell the container to close down all OLE objects 
			void InPlaceDeactivate();

			// Put the container into context sensitive help mode 
			void ContextSensitiveHelp(bool fEnterMode);

			// Get the contents of the specified range as an IDataObject
			void GetClipboardData(ref CHARRANGE lpchrg, [MarshalAs(UnmanagedType.U4)] ClipboardDataFlags reco, out OLE.IDataObject lplpdataobj);

			// Insert a data object into the container at the specified location,
			void ImportDataObject(OLE.IDataObject lpdataobj, int cf, IntPtr hMetaPict);
		}

		/// <summary>
		/// Most codes are offsets from WM_USER, for example EM_GETOLEINTERFACE is 0x0400 + 60 =
		/// 0x043C.
		/// </summary>
		internal enum Messages : int
		{
			WM_USER = 0x0400,
			EM_AUTOURLDETECT = (WM_USER + 91),
			EM_CANPASTE = (WM_USER + 50),
			EM_CANREDO = (WM_USER + 85),
			EM_CONVPOSITION = (WM_USER + 108),
			EM_DISPLAYBAND = (WM_USER + 51),
			/// <summary>
			/// EM_GETSEL and EM_GETRECT are absolute codes below WM_USER, not offsets.
			/// </summary>
			EM_GETSEL = 0x00B0,
			EM_GETRECT = 0x00B2,
			EM_EXGETSEL = (WM_USER + 52),
			EM_EXLIMITTEXT = (WM_USER + 53),
			EM_EXLINEFROMCHAR = (WM_USER + 54),
			EM_EXSETSEL = (WM_USER + 55),
			EM_FINDTEXT = (WM_USER + 56),
			EM_FINDTEXTEX = (WM_USER + 79),
			EM_FINDTEXTEXW = (WM_USER + 124),
			EM_FINDTEXTW = (WM_USER + 123),
			EM_FINDWORDBREAK = (WM_USER + 76),
			EM_FORMATRANGE = (WM_USER + 57),
			EM_GETAUTOURLDETECT = (WM_USER + 92),
			EM_GETBIDIOPTIONS = (WM_USER + 201),
			EM_GETCHARFORMAT = (WM_USER + 58),
			EM_GETEDITSTYLE = (WM_USER + 205),
			EM_GETEVENTMASK = (WM_USER + 59),
			EM_GETIMECOLOR = (WM_USER + 105),
			EM_GETIMECOMPMODE = (WM_USER + 122),
			EM_GETIMEMODEBIAS = (WM_USER + 127),
			EM_GETIMEOPTIONS = (WM_USER + 107),
			EM_GETLANGOPTIONS = (WM_USER + 121),
			EM_GETLIMITTEXT = (WM_USER + 37),
			EM_GETOLEINTERFACE = (WM_USER + 60),
			EM_GETOPTIONS = (WM_USER + 78),
			EM_GETPARAFORMAT = (WM_USER + 61),
			EM_GETPUNCTUATION = (WM_USER + 101),
			EM_GETREDONAME = (WM_USER + 87),
			EM_GETSELTEXT = (WM_USER + 62),
			EM_GETTEXTEX = (WM_USER + 94),
			EM_GETTEXTLENGTHEX = (WM_USER + 95),
			EM_GETTEXTMODE = (WM_USER + 90),
			EM_GETTEXTRANGE = (WM_USER + 75),
			EM_GETTYPOGRAPHYOPTIONS = (WM_USER + 203),
			EM_GETUNDONAME = (WM_USER + 86),
			EM_GETWORDBREAKPROCEX = (WM_USER + 80),
			EM_GETWORDWRAPMODE = (WM_USER + 103),
			EM_HIDESELECTION = (WM_USER + 63),
			EM_PASTESPECIAL = (WM_USER + 64),
			EM_RECONVERSION = (WM_USER + 125),
			EM_REDO = (WM_USER + 84),
			EM_REQUESTRESIZE = (WM_USER + 65),
			EM_SCROLLCARET = (WM_USER + 49),
			EM_SELECTIONTYPE = (WM_USER + 66),
			EM_SETBIDIOPTIONS = (WM_USER + 200),
			EM_SETBKGNDCOLOR = (WM_USER + 67),
			EM_SETCHARFORMAT = (WM_USER + 68),
			EM_SETEDITSTYLE = (WM_USER + 204),
			EM_SETEVENTMASK = (WM_USER + 69),
			EM_SETIMECOLOR = (WM_USER + 104),
			EM_SETIMEMODEBIAS = (WM_USER + 126),
			EM_SETIMEOPTIONS = (WM_USER + 106),
			EM_SETLANGOPTIONS = (WM_USER + 120),
			EM_SETOLECALLBACK = (WM_USER + 70),
			EM_SETOPTIONS = (WM_USER + 77),
			EM_SETPALETTE = (WM_USER + 93),
			EM_SETPARAFORMAT = (WM_USER + 71),
			EM_SETPUNCTUATION = (WM_USER + 100),
			EM_SETTARGETDEVICE = (WM_USER + 72),
			EM_SETTEXTMODE = (WM_USER + 89),
			EM_SETTYPOGRAPHYOPTIONS = (WM_USER + 202),
			EM_SETUNDOLIMIT = (WM_USER + 82),
			EM_SETWORDBREAKPROCEX = (WM_USER + 81),
			EM_SETWORDWRAPMODE = (WM_USER + 102),
			EM_STOPGROUPTYPING = (WM_USER + 88),
			EM_STREAMIN = (WM_USER + 73),
			EM_STREAMOUT = (WM_USER + 74),
		}

		/// <summary>
		/// The low bits hold layout options and the high bits hold status. REO_LINK at 0x80000000
		/// needs the uint base type.
		/// </summary>
		[Flags]
		internal enum ObjectFlags : uint
		{
			REO_DONTNEEDPALETTE = 32,
			REO_BLANK = 16,
			REO_DYNAMICSIZE = 8,
			REO_INVERTEDSELECT = 4,
			REO_BELOWBASELINE = 2,
			REO_RESIZABLE = 1,
			REO_LINK = 0x80000000,
			REO_STATIC = 0x40000000,
			REO_SELECTED = 0x8000000,
			REO_OPEN = 0x4000000,
			REO_INPLACEACTIVE = 0x2000000,
			REO_HILITED = 0x1000000,
			REO_LINKAVAILABLE = 0x0800000,
			REO_GETMETAFILE = 0x0400000
		}

		/// <summary>
		/// REO_GETOBJ_ALL_INTERFACES is 1 | 2 | 4 = 7, requesting all three interfaces at once.
		/// </summary>
		internal enum ObjectOptions
		{
			REO_GETOBJ_NO_INTERFACES = 0x00000000,
			REO_GETOBJ_POLEOBJ = 0x00000001,
			REO_GETOBJ_PSTG = 0x00000002,
			REO_GETOBJ_POLESITE = 0x00000004,
			REO_GETOBJ_ALL_INTERFACES = 0x00000007,
		}

		/// <summary>
		/// Pack = 1 places each field directly after the previous one with no padding. Changing
		/// Pack or any field type changes the size and offsets that native code sees.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		internal struct REOBJECT
		{
			internal uint cbStruct;         // Size of structure
			internal int cp;                // Character position of object
			internal Guid clsid;              // Class ID of object
			[MarshalAs(UnmanagedType.IUnknown)]
			internal object poleobj;          // OLE object interface
			[MarshalAs(UnmanagedType.IUnknown)]
			internal object pstg;             // Associated storage interface
			internal OLE.IOleClientSite polesite;    // Client site interface
			internal long sizel;                    // Size of object (may be 0)
			internal uint dvaspect;              // Display aspect to use
			internal uint dwFlags;             // Object status flags
			internal uint dwUser;             // Dword for user's use
		}
	}
}
