/*
 * Declares COM interop types for OLE data transfer: the IDataObject and IAdviseSink interfaces,
 * their format and advise enumerators, the client site interface, and the FORMATETC, STGMEDIUM and
 * STATDATA structures with their flag enums. RichEdit's IRichEditOle uses IDataObject and
 * IOleClientSite from here. Methods marked PreserveSig return the raw HRESULT or nothing; the
 * others turn a failing HRESULT into an exception.
 */
using System;
using System.Runtime.InteropServices;

namespace ElsaVia.API
{
	internal class OLE
	{
		/// <summary>
		/// Flag values combine bitwise, e.g. ADVF_NODATA | ADVF_ONLYONCE = 5.
		/// </summary>
		[Flags]
		internal enum ADVF
		{
			ADVF_NODATA = 1,
			ADVF_PRIMEFIRST = 2,
			ADVF_ONLYONCE = 4,
			ADVF_DATAONSTOP = 64,
			ADVFCACHE_NOHANDLER = 8,
			ADVFCACHE_FORCEBUILTIN = 16,
			ADVFCACHE_ONSAVE = 32,
		}

		internal enum DATADIR
		{
			DATADIR_GET = 1,
			DATADIR_SET = 2,
		}

		[Flags]
		internal enum DVASPECT
		{
			DVASPECT_CONTENT = 1,
			DVASPECT_THUMBNAIL = 2,
			DVASPECT_ICON = 4,
			DVASPECT_DOCPRINT = 8,
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct FORMATETC
		{
			/// <summary>
			/// The field is signed but the native value is unsigned 16-bit, so formats above 32767
			/// read negative: 0xC001 (49153) appears as -16383. Cast to UInt16 before comparing.
			/// </summary>
			[MarshalAs(UnmanagedType.U2)]
			internal Int16 cfFormat;

			internal IntPtr ptd;
			[MarshalAs(UnmanagedType.U4)]
			internal DVASPECT dwAspect;
			internal Int32 lindex;
			[MarshalAs(UnmanagedType.U4)]
			internal TYMED tymed;
		}

		[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0000010F-0000-0000-C000-000000000046")]
		internal interface IAdviseSink
		{
			[PreserveSig]
			void OnDataChange(
			[In] ref OLE.FORMATETC format,
			[In] ref OLE.STGMEDIUM stgmedium);

			[PreserveSig]
			void OnViewChange(
			Int32 aspect,
			Int32 index);

			[PreserveSig]
			void OnRename(
			[MarshalAs(UnmanagedType.IUnknown)] Object moniker);

			[PreserveSig]
			void OnSave();

			[PreserveSig]
			void OnClose();
		}

		[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0000010E-0000-0000-C000-000000000046")]
		internal interface IDataObject
		{
			/// <summary>
			/// Not PreserveSig, so an unavailable format throws; under the OLE contract the caller
			/// owns the returned medium and must release it.
			/// </summary>
			void GetData(
			[In] ref FORMATETC format,
			out STGMEDIUM medium);
			
			void GetDataHere(
			[In] ref FORMATETC format,
			ref STGMEDIUM medium);
			
			[PreserveSig]
			int QueryGetData(
			[In] ref FORMATETC format);
			
			[PreserveSig]
			int GetCanonicalFormatEtc(
			[In] ref FORMATETC formatIn,
			 out FORMATETC formatOut);
			
			/// <summary>
			/// When release is true, ownership of the medium passes to the data object; when false,
			/// the caller keeps it.
			/// </summary>
			void SetData(
			[In] ref FORMATETC formatIn,
			[In] ref STGMEDIUM medium,
			[MarshalAs(UnmanagedType.Bool)] Boolean release);
			
			IEnumFORMATETC EnumFormatEtc(
			DATADIR direction);
			
			/// <summary>
			/// Returns the HRESULT; the connection value is what DUnadvise later takes.
			/// </summary>
			[PreserveSig]
			int DAdvise(
			[In] ref FORMATETC pFormatetc,
			ADVF advf,
			IAdviseSink adviseSink,
			out Int32 connection);
			
			void DUnadvise(
			Int32 connection);
			
			[PreserveSig]
			int EnumDAdvise(
			out IEnumSTATDATA enumAdvise);
		}

		[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("00000103-0000-0000-C000-000000000046")]
		internal interface IEnumFORMATETC
		{
			/// <summary>
			/// rgelt is sized by celt through SizeParamIndex 0; pceltFetched is an Int32 array
			/// whose first element receives the count actually returned, which can be fewer than
			/// celt at the end.
			/// </summary>
			[PreserveSig]
			int Next(
			Int32 celt,
			[MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0), Out] FORMATETC[] rgelt,
			[MarshalAs(UnmanagedType.LPArray), Out] Int32[] pceltFetched);
			
			[PreserveSig]
			int Skip(
			Int32 celt);
			
			[PreserveSig]
			int Reset();
			
			void Clone(
			out IEnumFORMATETC newEnum);
		}

		[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("00000105-0000-0000-C000-000000000046")]
		internal interface IEnumSTATDATA
		{
			[PreserveSig]
			Int32 Next(
			Int32 celt,
			[MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0), Out] STATDATA[] rgelt,
			[MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 1), Out] Int32[] pceltFetched);
			
			[PreserveSig]
			Int32 Skip(
			Int32 celt);
			
			[PreserveSig]
			Int32 Reset();
			
			void Clone(
			out IEnumSTATDATA newEnum);
		}

		[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("00000118-0000-0000-C000-000000000046")]
		internal interface IOleClientSite
		{
			void SaveObject();

			void GetMoniker(
			UInt32 dwAssign,
			UInt32 dwWhichMoniker,
			[MarshalAs(UnmanagedType.IUnknown)] ref Object ppmk);

			void GetContainer(
			[MarshalAs(UnmanagedType.IUnknown)] ref Object ppContainer);

			void ShowObject();

			void OnShowWindow(Boolean fShow);

			void RequestNewObjectLayout();
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct STATDATA
		{
			internal FORMATETC formatetc;
			internal ADVF advf;
			internal IAdviseSink advSink;
			internal Int32 connection;
		}

		/// <summary>
		/// tymed says how to read unionmember, e.g. TYMED_HGLOBAL means it holds an HGLOBAL; a
		/// non-null pUnkForRelease is released instead of freeing the data.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct STGMEDIUM
		{
			internal TYMED tymed;
			internal IntPtr unionmember;

			[MarshalAs(UnmanagedType.IUnknown)]
			internal Object pUnkForRelease;
		}

		[Flags]
		internal enum TYMED
		{
			TYMED_NULL = 0,
			TYMED_HGLOBAL = 1,
			TYMED_FILE = 2,
			TYMED_ISTREAM = 4,
			TYMED_ISTORAGE = 8,
			TYMED_GDI = 16,
			TYMED_MFPICT = 32,
			TYMED_ENHMF = 64
		}
	}
}
