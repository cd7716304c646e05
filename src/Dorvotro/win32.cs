/*
 * Declares the platform-invoke surface and shared contracts for WPF dialogs that a native host
 * drives. The opengl32, kernel32, Gdi32 and Win32 classes bind OpenGL, WGL, GDI and user32 calls,
 * with matching constants and marshalled structs. Among these are the calls OpenGLHwnd makes to
 * build a child window with its own rendering context. The Dorvotro namespace defines two manager
 * interfaces. IWpf_dtbmgr names dialogs and controls by integer ids and reports back through
 * On_event and On_notify, while IDlgmgr works on WPF objects directly. Dlgmgr keeps one IDlgmgr in
 * a static field, and Wpf_events gives the numbers that events carry.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Automation.Provider;
using Dorvotro;

public static class opengl32
{
	public const string LIBNAME = "opengl32.dll";
	public const uint  GL_FRONT               =     0x0404;
	public const uint  GL_BACK                =     0x0405;
	public const uint GL_BLEND = 0x0BE2;               /* GetTarget */
	public const uint GL_DEPTH_TEST = 0x0B71;          /* GetTarget */
	public const uint GL_SRC_ALPHA = 0x0302;
	public const uint GL_ONE_MINUS_SRC_ALPHA = 0x0303;
	public const uint GL_NO_ERROR = 0;
	public const uint GL_INVALID_ENUM = 0x0500;
	public const uint GL_INVALID_VALUE = 0x0501;
	public const uint GL_INVALID_OPERATION = 0x0502;
	/// <summary>
	/// Clear masks are bits that combine with OR: GL_DEPTH_BUFFER_BIT | GL_COLOR_BUFFER_BIT is
	/// 0x4100, the mask start_draw clears each frame.
	/// </summary>
	public const uint GL_DEPTH_BUFFER_BIT = 0x00000100;
	public const uint GL_COLOR_BUFFER_BIT  =  0x00004000;
	public const uint GL_CULL_FACE = 0x0B44;
	public const uint GL_TEXTURE_2D = 0x0DE1;
	/// <summary>
	/// With this mode glNewList compiles the commands that follow into the list and also runs them
	/// at once, until glEndList closes the list.
	/// </summary>
	public const uint GL_COMPILE_AND_EXECUTE = 0x1301;
	public const uint GL_FILL = 0x1B02;                /* PolygonMode */
	
	[DllImport("opengl32.dll", EntryPoint="glClear")]
	public static extern void glClear(uint mask);
	
	[DllImport("opengl32.dll")]
	public static extern void glClearColor(float red, float green, float blue, float alpha);
	
	[DllImport("opengl32.dll", EntryPoint="glDisable")]
	public static extern void glDisable(uint cap);
  
	[DllImport("opengl32.dll", EntryPoint="glEnable")]
	public static extern void glEnable(uint cap);
  
	/// <summary>
	/// Returns the oldest pending OpenGL error flag and clears it, or GL_NO_ERROR (0) when none is
	/// pending; the GL_INVALID_* values above are among its results.
	/// </summary>
	[DllImport("opengl32.dll", SetLastError=true)]
	public static extern int glGetError();
  
 
	/// <summary>
	/// Push and pop must balance on the matrix stack; start_draw pushes and end_draw pops.
	/// </summary>
	[DllImport("opengl32.dll")]
	public static extern void glPushMatrix();
  
	[DllImport("opengl32.dll")]
	public static extern void glPopMatrix();
  
  
	[DllImport("opengl32.dll")]
	public static extern void glFinish();
  
	[DllImport("opengl32.dll", EntryPoint="glNewList")]
	public static extern void glNewList(uint list, uint mode);

	[DllImport("opengl32.dll")]
	public static extern void glEndList();
  
	/// <summary>
	/// Reserves range consecutive unused display list names and returns the first, or 0 if it
	/// cannot; start_draw asks for 255 and keeps the first as the font offset.
	/// </summary>
	[DllImport("opengl32.dll", EntryPoint="glGenLists")]
	public static extern uint glGenLists(int range);

	[DllImport("opengl32.dll")]
	public static extern void glDeleteLists(uint list, int range);

	[DllImport("opengl32.dll", SetLastError=true)]
	public static extern IntPtr wglCreateContext(IntPtr hdc);
	
	/// <summary>
	/// Builds count display lists, one per character code starting at first and numbered from
	/// listbase, using the font currently selected into hdc; returns false on failure.
	/// </summary>
	[DllImport("opengl32.dll", CharSet = CharSet.Unicode)]
	[return: MarshalAs(UnmanagedType.Bool)]
	public static extern bool wglUseFontBitmapsW(IntPtr hdc, uint first, uint count, uint listbase); 

	/// <summary>
	/// Returns nonzero on success; passing two zero handles detaches the calling thread's current
	/// context, as end_draw does.
	/// </summary>
	[DllImport("opengl32.dll", SetLastError=true)]
	public static extern int wglMakeCurrent(IntPtr hdc, IntPtr hrc);

	[DllImport("opengl32.dll", SetLastError=true)]
	public static extern int wglDeleteContext(IntPtr hrc);
	
	
	/// <summary>
	/// With GL_SRC_ALPHA and GL_ONE_MINUS_SRC_ALPHA each pixel becomes src * a + dst * (1 - a), so
	/// a = 0.25 keeps three quarters of what was drawn before.
	/// </summary>
	[DllImport("opengl32.dll", EntryPoint="glBlendFunc")]
	public static extern void glBlendFunc(uint sfactor, uint dfactor);
	
	[DllImport("opengl32.dll", EntryPoint="glDrawBuffer")]
	public static extern void glDrawBuffer(uint mode);
  
	[DllImport("opengl32.dll", EntryPoint="glPolygonMode")]
	public static extern void glPolygonMode(uint face, uint mode);	
	
}

public static class kernel32
{
	[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
	public static extern IntPtr 
		GetModuleHandle(string lpModuleName);
}

public static class Gdi32
{
 /// <summary>
 /// PFD_TYPE_RGBA is typed byte and PFD_MAIN_PLANE sbyte to match iPixelType and iLayerType, so
 /// both assign without casts.
 /// </summary>
 public const byte  PFD_TYPE_RGBA =                       0;
 /// <summary>
 /// The PFD_* flags are bits; BuildWindowCore ORs the three below into 0x25 for dwFlags.
 /// </summary>
 public const uint PFD_DOUBLEBUFFER = 0x00000001;
 public const uint PFD_DRAW_TO_WINDOW = 0x00000004;
 public const uint PFD_SUPPORT_OPENGL = 0x00000020;
 public const sbyte PFD_MAIN_PLANE = 0;
 
 /// <summary>
 /// GetDeviceCaps indexes for logical pixels per inch along each axis; callers cast them to int
 /// because GetDeviceCaps takes an int index.
 /// </summary>
 public enum DeviceCap : int
 {
  LOGPIXELSX = 88,
  LOGPIXELSY = 90
 }

	/// <summary>
	/// Returns the 1-based index of the closest format the device offers for the descriptor, or 0
	/// on failure; the match may differ from the requested bit counts.
	/// </summary>
	[DllImport("gdi32.dll", SetLastError=true)]
	public static extern int 
		ChoosePixelFormat(IntPtr hDC, [In, MarshalAs(UnmanagedType.LPStruct)] PIXELFORMATDESCRIPTOR ppfd);

	/// <summary>
	/// Returns nonzero on success; a window's pixel format can be set only once.
	/// </summary>
	[DllImport("gdi32.dll", SetLastError=true)]
	public static extern int 
		SetPixelFormat(IntPtr hDC, int iPixelFormat, [In, MarshalAs(UnmanagedType.LPStruct)]PIXELFORMATDESCRIPTOR ppfd);

	/// <summary>
	/// Returns the DC's current 1-based format index, or 0 when none has been set.
	/// </summary>
	[DllImport("gdi32.dll", SetLastError=true)] 
	public static extern int 
		GetPixelFormat(IntPtr hDC);
	
	 /// <summary>
	 /// [Out] makes the marshaller copy the native fields back into the instance; nBytes is the
	 /// descriptor size, 40.
	 /// </summary>
	 [DllImport("gdi32.dll", SetLastError=true)] 
	public static extern int 
		DescribePixelFormat(IntPtr hDC, int iPixelFormat, uint nBytes, 
						   [Out, MarshalAs(UnmanagedType.LPStruct)]PIXELFORMATDESCRIPTOR ppfd);
						 
	 /// <summary>
	 /// Stock objects belong to the system and are not deleted after use.
	 /// </summary>
	 [DllImport("gdi32.dll")]
	public static extern IntPtr
		GetStockObject(StockObjects fnObject);
		
	/// <summary>
	/// Returns the object that was selected into the DC before, which a caller can select back to
	/// restore it.
	/// </summary>
	[DllImport("gdi32.dll", ExactSpelling=true, SetLastError=true)]
	public static extern IntPtr 
		SelectObject(IntPtr hdc, IntPtr hgdiobj);
		
	
	/// <summary>
	/// Shows the back buffer of a double-buffered pixel format; returns nonzero on success.
	/// </summary>
	[DllImport("gdi32.dll")]
	public static extern int 
		SwapBuffers(IntPtr hDC);
	
	[DllImport("gdi32.dll")]
	public static extern int 
		GetDeviceCaps(
			IntPtr hdc, // handle to DC
			int nIndex  // index of capability
		);
 
 /// <summary>
 /// Values are the GDI stock object indexes; HOLLOW_BRUSH is an alias of NULL_BRUSH (both 5) and no
 /// member has the value 9.
 /// </summary>
 public enum StockObjects : int
	{
		WHITE_BRUSH = 0,
		LTGRAY_BRUSH = 1,
		GRAY_BRUSH = 2,
		DKGRAY_BRUSH = 3,
		BLACK_BRUSH = 4,
		NULL_BRUSH = 5,
		HOLLOW_BRUSH = NULL_BRUSH,
		WHITE_PEN = 6,
		BLACK_PEN = 7,
		NULL_PEN = 8,
		OEM_FIXED_FONT = 10,
		ANSI_FIXED_FONT = 11,
		ANSI_VAR_FONT = 12,
		SYSTEM_FONT = 13,
		DEVICE_DEFAULT_FONT = 14,
		DEFAULT_PALETTE = 15,
		SYSTEM_FIXED_FONT = 16,
		DEFAULT_GUI_FONT = 17,
		DC_BRUSH = 18,
		DC_PEN = 19
	}



	/// <summary>
	/// Explicit offsets lay out the native 40-byte descriptor: the last field starts at 36 and
	/// spans 4 bytes, so Marshal.SizeOf yields the 40 that goes into nSize. As a class it reaches
	/// native code as a pointer, and the [In] or [Out] on each import decides which way the fields
	/// are copied.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public class PIXELFORMATDESCRIPTOR
	{
	[FieldOffset(0)]
		public       ushort    nSize;        //  0..2
	[FieldOffset(2)]
		public       ushort    nVersion;     //  2..2
	[FieldOffset(4)]
		public       uint  dwFlags;      //  4..4
	[FieldOffset(8)]
		public       byte     iPixelType;  //  8..1
	[FieldOffset(9)]
		public       byte     cColorBits;  //  9..1
	[FieldOffset(10)]
		public       byte     cRedBits;    // 10..1
	[FieldOffset(11)]
		public       byte     cRedShift;   // 11..1
	[FieldOffset(12)]
		public       byte     cGreenBits;  // 12..1
	[FieldOffset(13)]
		public       byte     cGreenShift; // 13..1
	[FieldOffset(14)]
		public       byte     cBlueBits;   // 14..1
	[FieldOffset(15)]
		public       byte     cBlueShift;  // 15..1
	[FieldOffset(16)]
		public       byte     cAlphaBits;  // 16..1
	[FieldOffset(17)]
		public       byte     cAlphaShift; // 17..1
	[FieldOffset(18)]
		public       byte     cAccumBits;  // 18..1
	[FieldOffset(19)]
		public       byte     cAccumRedBits; // 19..1
	[FieldOffset(20)]
		public       byte     cAccumGreenBits; // 20..1
	[FieldOffset(21)]
		public       byte     cAccumBlueBits; // 21..1
	[FieldOffset(22)]
		public       byte     cAccumAlphaBits; // 22..1
	[FieldOffset(23)]
		public       byte     cDepthBits;  // 23..1
	[FieldOffset(24)]
		public       byte     cStencilBits; // 24..1
	[FieldOffset(25)]
		public       byte     cAuxBuffers;  // 25..1
	[FieldOffset(26)]
		public       sbyte     iLayerType;         // 26..1
	[FieldOffset(27)]
		public       byte     bReserved;          // 27..1
	[FieldOffset(28)]
		public       uint  dwLayerMask;        // 28..4
	[FieldOffset(32)]
		public       uint  dwVisibleMask;      // 32..4
	[FieldOffset(36)]
		public       uint  dwDamageMask;       // 36..4
	};
}

/// <summary>
/// P/Invoke bindings for the user32.dll window, menu, monitor and message box calls that the
/// dialogs and OpenGLHwnd make.
/// </summary>
public static class Win32
{
	public const int WM_PAINT = 0x000F;
	public const int WM_KEYDOWN = 0x0100;
	public const int WM_MOUSEMOVE = 0x0200;
	public const int WM_LBUTTONDOWN = 0x0201;
	public const int WM_MOUSEWHEEL = 0x020A;
	
	/// <summary>
	/// Index for GetWindowLong that reads the window style bits; negative indexes select fields
	/// that the system keeps for every window.
	/// </summary>
	public const int GWL_STYLE = -16;
	/// <summary>
	/// System menu command id of the Close item; SystemMenuHandler.SC_CLOSE carries the same value
	/// as an enum member.
	/// </summary>
	public const uint SC_CLOSE = 0xF060;
	
	/// <summary>
	/// SetWindowPos flags combine with OR; for example SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER |
	/// SWP_FRAMECHANGED is 0x27, which redraws the frame after a style change while keeping
	/// position, size and order.
	/// </summary>
	public const uint SWP_NOSIZE = 0x0001;
	public const uint SWP_NOMOVE = 0x0002;
	public const uint SWP_NOZORDER = 0x0004;
	public const uint SWP_NOACTIVATE = 0x0010;
	public const uint SWP_FRAMECHANGED = 0x0020;
	public const uint SWP_NOOWNERZORDER = 0x0200;
	public const uint SWP_NOSENDCHANGING = 0x0400;
	
	public enum SystemMenuHandler : uint
	{
		SC_CLOSE = 0xF060
	}
	
	/// <summary>
	/// MF_BYCOMMAND is 0, so MF_BYCOMMAND | MF_DISABLED is just 0x2, and the item argument passed
	/// with it is read as a command id such as SC_CLOSE rather than as a position.
	/// </summary>
	public enum MenuFlags : uint
	{
		MF_BYCOMMAND = 0x0000,
		MF_DISABLED = 0x0002
	}
	
	/// <summary>
	/// Matches the native window procedure signature, with the message number as int; OpenGLHwnd
	/// builds its class procedure from it.
	/// </summary>
	public delegate IntPtr WndProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
	
	/// <summary>
	/// Right and Bottom lie one past the last pixel, so Width and Height need no +1: Left 100 and
	/// Right 740 give a Width of 640.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct RECT
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
		
		public int Width
		{
			get { return Right - Left; }
		}
		
		public int Height
		{
			get { return Bottom - Top; }
		}
	}
	
	/// <summary>
	/// Filled by GetCursorPos and passed by value to WindowFromPoint, both in screen coordinates.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct POINT
	{
		public int X;
		public int Y;
	}
	
	/// <summary>
	/// The Unicode MONITORINFOEX; Init must set Size before the struct goes to GetMonitorInfo.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct MONITORINFOEX
	{
		public int Size;
		public RECT Monitor;
		public RECT WorkArea;
		public uint Flags;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string DeviceName;
		
		public void Init()
		{
			// Unicode marshalling makes DeviceName 32 two-byte chars, so Size comes to 4 + 16 + 16
			// + 4 + 64 = 104 bytes, the size GetMonitorInfo expects for the extended struct.
			Size = Marshal.SizeOf(typeof(MONITORINFOEX));
		}
	}
	
	/// <summary>
	/// Mirrors the native WNDCLASSW field by field; the delegate in lpfnWndProc is passed as a
	/// function pointer, so its owner must keep it alive while the class is registered.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct WNDCLASS
	{
		public uint style;
		public WndProc lpfnWndProc;
		public int cbClsExtra;
		public int cbWndExtra;
		public IntPtr hInstance;
		public IntPtr hIcon;
		public IntPtr hCursor;
		public IntPtr hbrBackground;
		public string lpszMenuName;
		public string lpszClassName;
	}
	
	/// <summary>
	/// Gives default handling for any message that a window procedure does not process itself;
	/// OpenGLHwndWindowProc passes every message here.
	/// </summary>
	[DllImport("user32.dll")]
	public static extern IntPtr DefWindowProcW(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
	
	/// <summary>
	/// Returns the class atom, or 0 on failure with the reason in Marshal.GetLastWin32Error, which
	/// SetLastError makes readable.
	/// </summary>
	[DllImport("user32.dll", SetLastError=true, CharSet = CharSet.Unicode)]
	public static extern ushort RegisterClassW(ref WNDCLASS lpWndClass);
	
	/// <summary>
	/// lpCursorName takes a system cursor id such as 32512 (IDC_ARROW), as MAKEINTRESOURCE would.
	/// </summary>
	[DllImport("user32.dll", EntryPoint="LoadCursorW")]
	public static extern IntPtr LoadCursor(IntPtr hInstance, int lpCursorName);
	
	/// <summary>
	/// lpParam is an int, so callers can pass a literal 0 for no creation data.
	/// </summary>
	[DllImport("user32.dll", EntryPoint="CreateWindowExW", SetLastError=true, CharSet = CharSet.Unicode)]
	public static extern IntPtr CreateWindowEx(uint dwExStyle, string lpClassName, string lpWindowName,
		uint dwStyle, int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu,
		IntPtr hInstance, int lpParam);
	
	/// <summary>
	/// Each DC obtained here must be handed back with ReleaseDC on the same window, as
	/// BuildWindowCore and end_draw do.
	/// </summary>
	[DllImport("user32.dll", SetLastError=true)]
	public static extern IntPtr GetDC(IntPtr hWnd);
	
	[DllImport("user32.dll")]
	public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
	
	/// <summary>
	/// Returns the window that had keyboard focus before, or zero if none did.
	/// </summary>
	[DllImport("user32.dll", SetLastError=true)]
	public static extern IntPtr SetFocus(IntPtr hWnd);
	
	[DllImport("user32.dll", SetLastError=true)]
	[return: MarshalAs(UnmanagedType.Bool)]
	public static extern bool DestroyWindow(IntPtr hWnd);
	
	/// <summary>
	/// With bRevert false it returns the window's own copy of the system menu, which can be read or
	/// changed.
	/// </summary>
	[DllImport("user32.dll")]
	public static extern IntPtr GetSystemMenu(IntPtr hWnd, [MarshalAs(UnmanagedType.Bool)] bool bRevert);
	
	/// <summary>
	/// Returns the item's MF_* state flags, or 0xFFFFFFFF when no such item exists.
	/// </summary>
	[DllImport("user32.dll")]
	public static extern uint GetMenuState(IntPtr hMenu, uint uId, uint uFlags);
	
	/// <summary>
	/// uIDNewItem is a UIntPtr so that it can hold either a command id or a submenu handle at
	/// pointer size.
	/// </summary>
	[DllImport("user32.dll", EntryPoint="ModifyMenuW", CharSet = CharSet.Unicode)]
	[return: MarshalAs(UnmanagedType.Bool)]
	public static extern bool ModifyMenu(IntPtr hMnu, uint uPosition, uint uFlags, UIntPtr uIDNewItem, string lpNewItem);
	
	[DllImport("user32.dll", SetLastError=true)]
	[return: MarshalAs(UnmanagedType.Bool)]
	public static extern bool GetCursorPos(out POINT lpPoint);
	
	[DllImport("user32.dll")]
	public static extern IntPtr WindowFromPoint(POINT Point);
	
	/// <summary>
	/// Blocks until the target window has processed the message, then returns the result that
	/// window gives.
	/// </summary>
	[DllImport("user32.dll", EntryPoint="SendMessageW")]
	public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
	
	[DllImport("user32.dll", SetLastError=true)]
	[return: MarshalAs(UnmanagedType.Bool)]
	public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);
	
	[DllImport("user32.dll")]
	public static extern IntPtr GetActiveWindow();
	
	[DllImport("user32.dll", SetLastError=true)]
	public static extern IntPtr SetActiveWindow(IntPtr hWnd);
	
	/// <summary>
	/// Returns true if the window was disabled before the call, which says nothing about whether
	/// the call worked.
	/// </summary>
	[DllImport("user32.dll")]
	[return: MarshalAs(UnmanagedType.Bool)]
	public static extern bool EnableWindow(IntPtr hWnd, [MarshalAs(UnmanagedType.Bool)] bool bEnable);
	
	/// <summary>
	/// Reads a 32-bit window value; with GWL_STYLE it yields the style bits.
	/// </summary>
	[DllImport("user32.dll", EntryPoint="GetWindowLongW", SetLastError=true)]
	public static extern int GetWindowLong(IntPtr hWnd, int nIndex);
	
	[DllImport("user32.dll", SetLastError=true)]
	public static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);
	
	[DllImport("user32.dll", SetLastError=true)]
	[return: MarshalAs(UnmanagedType.Bool)]
	public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
	
	/// <summary>
	/// dwFlags decides what comes back when the window touches no monitor.
	/// </summary>
	[DllImport("user32.dll")]
	public static extern IntPtr MonitorFromWindow(IntPtr hwnd, uint dwFlags);
	
	[DllImport("user32.dll", EntryPoint="GetMonitorInfoW", CharSet = CharSet.Unicode)]
	[return: MarshalAs(UnmanagedType.Bool)]
	public static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFOEX lpmi);
	
	/// <summary>
	/// HandleRef keeps the owner object alive until the call returns; the result is the id of the
	/// pressed button, or 0 on failure.
	/// </summary>
	[DllImport("user32.dll", EntryPoint="MessageBoxW", SetLastError=true, CharSet = CharSet.Unicode)]
	public static extern int MessageBox(HandleRef hWnd, string lpText, string lpCaption, int uType);
}

internal static class Constants 
{
	public const double FONT_HEIGHT_FACTOR = 0.80;
}

namespace Dorvotro
{
	/// <summary>
	/// Works on WPF objects themselves (a UserControl page, a DataGrid or a Canvas), where
	/// IWpf_dtbmgr takes integer ids; host callbacks are installed once through the set_*_callback
	/// and setup_result_callback members rather than passed with each dialog.
	/// </summary>
	public interface IDlgmgr
	{
		bool define_dialog_target(UserControl p_target_page, string p_dialog_name, string[] p_control_map);
		bool cancel_dialog_on_target(UserControl p_target_page);
		
		bool notify_dialog_on_target(UserControl p_target_page, 
			string p_string_param, int p_int_1_param, int p_int_2_param, 
			out string p_result);
			
		void set_other_window_loaded_callback(Other_window_loaded_delegate p_other_window_loaded);
		void set_get_persistent_data_callback(Get_persistent_data p_get_persistent_data);
		void set_set_persistent_data_callback(Set_persistent_data p_set_persistent_data);
		void setup_result_callback(Dialog_result_delegate p_dialog_result_callback);
		void get_result_callback_id(Dialog_result_delegate p_result_callback, ref int p_callback_id);
		
		
		object create_tag_data(FrameworkElement p_dlg_control);		
		
		/// <summary>
		/// Both optional arguments default to null, so a caller may pass just the control.
		/// </summary>
		void show_as_native_dialog(UserControl p_user_control, Style p_window_style = null, Native_dialog_close_callback p_close_handler = null);
		void set_native_dialog_title(UserControl p_user_control, string p_title);
		void set_native_dialog_result(UserControl p_user_control, bool? p_result);
		void close_native_dialog(UserControl p_user_control);
		
		bool reset_datagrid(DataGrid p_datagrid, string p_column_labels, int p_color_icon_flags);
		bool set_datagrid_column_colors(DataGrid p_datagrid, string p_column_colors);
		bool set_one_datagrid_row(DataGrid p_datagrid, int p_row_num, string p_row_text, 
									int p_set_row_flags, int p_val_color_icon_1, int p_val_color_icon_2);
		int get_datagrid_selected_item_index(object p_selected_item);
		
		/// <summary>
		/// These draw_area_* members mirror those of IWpf_dtbmgr but take the Canvas itself in
		/// place of an id.
		/// </summary>
		bool draw_area_start_draw(Canvas p_draw_area, out int p_area_size_x, out int p_area_size_y);
		bool draw_area_batch(Canvas p_draw_area, string p_draw_batch_param);
		bool draw_area_end_draw(Canvas p_draw_area);
		bool draw_area_add_image(Canvas p_draw_area, string p_image_name, 
								int p_pict_x, int p_pict_y, int p_width, int p_height, int p_flags);
	}
	
	/// <summary>
	/// Takes the same status, text and number as return_dialog_result, so a result can be handed on
	/// unchanged.
	/// </summary>
	public delegate int Dialog_result_delegate(int p_status, string p_result_string, int p_result_int);
	public delegate int Set_persistent_data(string p_data_key, string p_data_value, bool p_flush_later);
	public delegate int Get_persistent_data(string p_data_key, out string p_data_value);
	public delegate bool Other_window_loaded_delegate();
	
	public delegate void Native_dialog_close_callback();
	
	/// <summary>
	/// The host's event handler: it gets every user action as a numbered event with the control's
	/// user data and two values, and its answer is used where an event can be handled or refused.
	/// </summary>
	public delegate bool On_event(IntPtr p_ctx, wpfdialogs.Wpf_events p_event, IntPtr p_user_data,
		int p_param_1, int p_param_2);
	/// <summary>
	/// Unlike On_event it carries a text and one value and answers through the out string.
	/// </summary>
	public delegate void On_notify(IntPtr p_ctx, wpfdialogs.Wpf_events p_event, string p_text, int p_value,
		out string p_result);
	/// <summary>
	/// Called with two row numbers, the opaque context that was given to sort_datagrid, and the
	/// column.
	/// </summary>
	public delegate int Datagrid_sort_cb(int p_row_x, int p_row_y, IntPtr p_context, int p_column);
	/// <summary>
	/// Its two pointers line up with the p_done_callback and p_context passed to get_ok_modeless,
	/// followed by the result.
	/// </summary>
	public delegate void On_get_ok_done(IntPtr p_done_callback, IntPtr p_context, int p_result);
	/// <summary>
	/// Its three pointers line up with p_routine, p_callback_ctx and p_parameter of
	/// IWpf_dtbmgr.dispatch_on_thread.
	/// </summary>
	public delegate void Dispatch_on_thread(IntPtr p_routine, IntPtr p_ctx, IntPtr p_parameter);
	
	/// <summary>
	/// How the native host calls the dialog manager: dialogs, controls, tabs and timers are named
	/// by the integer handles the manager hands out.
	/// </summary>
	public interface IWpf_dtbmgr
	{
		bool add_localization(string p_uid_name, string p_translation);
		bool start_language_check(string p_orig_lang_file, string p_updated_lang_file,
			string p_assembly_name, string p_dialog_namespace);
		bool language_file_line(string p_line_contents, int p_status, string p_msg_file_name,
			int p_line_number);
		bool finish_language_check();
		/// <summary>
		/// The id returned through p_return_object_id names the dialog in later calls; p_event_ctx
		/// has the same opaque pointer type as the p_ctx that On_event and On_notify carry.
		/// </summary>
		bool create_dialog(string p_dialog_name, On_event p_event_callback, On_notify p_notify_callback,
			IntPtr p_event_ctx, IntPtr p_owner_hwnd, out int p_return_object_id);
		bool create_user_control(string p_control_name, int p_dialog_resource_id, string p_dialog_title,
			out int p_return_object_id);
		bool check_field_names(string p_dialog_name, string[] p_dtb_names, bool[] p_dtb_exists);
		bool set_tooltip(int p_dlg_control_id, string p_tooltip_string);
		int find_field(int p_dialog_resource_id, string p_field_name, int p_tab_item_id);
		bool set_user_data(int p_dlg_control_id, int p_value);
		bool get_navigation_uri(int p_dialog_resource_id, out string p_uri);
		bool set_cancel_navigation(int p_dialog_resource_id, bool p_value);
		bool get_text_value(int p_dlg_control_id, out string p_contents);
		int get_button_value(int p_dlg_control_id);
		int get_expander_value(int p_dlg_control_id);
		int get_user_data(int p_dlg_control_id);
		bool set_text(int p_dlg_control_id, string p_text, int p_flags);
		bool set_button_value(int p_dlg_control_id, int p_other_dlg_control_id, int p_button_value);
		bool set_expander_value(int p_dlg_control_id, int p_expander_value);
		void set_control_context_menu(int p_dlg_control_id, string p_ctx_menu_name);
		void set_ctx_menu_info(int p_dlg_control_id, string p_ctx_menu_name, int p_ctx_menu_disables,
			int p_ctx_menu_check_marks);
		bool is_visible(int p_dialog_resource_id);
		bool show_dialog(int p_dialog_resource_id, int p_show_flags);
		void hide_dialog(int p_dialog_resource_id);
		bool is_control_enabled(int p_dlg_control_id);
		bool enable_control(int p_dlg_control_id, int p_sensitive);
		bool is_control_visible(int p_dlg_control_id);
		bool show_control(int p_dlg_control_id, int p_show);
		void dispatch_on_thread(int p_dialog_resource_id, Dispatch_on_thread p_delegate, IntPtr p_routine,
			IntPtr p_callback_ctx, IntPtr p_parameter, bool p_wait_for_completion);
		void set_field_bold_font(int p_dlg_control_id, int p_font_height);
		void set_cancel_dlg_enabled(int p_dialog_resource_id, bool p_enabled);
		void set_window_title(int p_dialog_resource_id, string p_title_desc);
		void set_window_icon(int p_dialog_resource_id, string p_icon_name);
		bool get_control_type(int p_dlg_control_id, out string p_control_type);
		void init_drawing_area(int p_dlg_control_id, bool p_allow_context_menu, out int p_area_size_x,
			out int p_area_size_y);
		void draw_area_3d_start_draw(int p_dlg_control_id, out int p_area_size_x, out int p_area_size_y);
		void draw_area_3d_end_draw(int p_dlg_control_id);
		uint get_opengl_font_offset(int p_dlg_control_id);
		bool draw_area_start_draw(int p_dlg_control_id, out int p_area_size_x, out int p_area_size_y);
		bool draw_area_end_draw(int p_dlg_control_id);
		bool draw_area_batch(int p_drawing_area_id, string p_draw_batch_param);
		void draw_area_add_image(int p_drawing_area_id, string p_image_name, int p_pict_x, int p_pict_y,
			int p_width, int p_height, int p_flags);
		void draw_area_add_mem_image(int p_drawing_area_id, int p_pict_x, int p_pict_y, int p_width,
			int p_height, IntPtr p_image_data, int p_image_data_width, int p_image_x, int p_image_y,
			int p_image_width, int p_image_height, int p_image_angle, int p_flags, string p_image_name);
		void draw_area_add_image_file(int p_drawing_area_id, string p_file_name, int p_pict_x, int p_pict_y,
			int p_width, int p_height, int p_flags);
		bool get_text_size(int p_drawing_area_id, int p_font_height, string p_text, out int p_size_x,
			out int p_size_y);
		bool get_bitmap_data(string p_bitmap_name, out int p_bitmap_width, out int p_bitmap_height,
			out int p_bitmap_bits_per_pixel, out byte[] p_bitmap_data);
		bool get_files_dropped_list(int p_dialog_resource_id, out string[] p_files_dropped);
		bool get_help_page_name(int p_dialog_resource_id, out string p_help_page_name);
		int do_remote_communication(string p_remote_display_id, int p_function_code);
		void return_dialog_result(int p_status, string p_result_string, int p_result_int);
		void return_dialog_result_to_id(int p_object_id, int p_status, string p_result_string,
			int p_result_int);
		void out_message(string p_message);
		bool get_ok(string p_message, int p_flags, out int p_result);
		void get_ok_modeless(string p_message, int p_flags, On_get_ok_done p_net_callback,
			IntPtr p_done_callback, IntPtr p_context);
		void begin_wait_cursor();
		void end_wait_cursor();
		void sort_datagrid(int p_dlg_control_id, int p_column, Datagrid_sort_cb p_sort_cb, IntPtr p_context);
		void reset_tabcontrol(int p_dlg_control_id);
		void reset_datagrid(int p_dlg_control_id, string p_column_labels, int p_color_icon_flags);
		void set_datagrid_column_colors(int p_dlg_control_id, string p_column_colors);
		void set_datagrid_row_colors(int p_dlg_control_id, int p_row_num, string p_colors_info);
		void set_one_datagrid_row(int p_dlg_control_id, int p_row_num, string p_row_text,
			int p_set_row_flags, int p_val_color_icon_1, int p_val_color_icon_2);
		void set_one_combobox_row(int p_dlg_control_id, int p_row_num, string p_row_text, int p_is_disabled,
			int p_rgb);
		int get_combobox_desc_index(int p_dlg_control_id, string p_item_desc);
		bool get_combobox_sel(int p_dlg_control_id, out string p_contents);
		void get_combobox_sel_index(int p_dlg_control_id, out int index);
		void set_combobox_sel_index(int p_dlg_control_id, int index);
		void set_combobox_item(int p_dlg_control_id, string p_value);
		void set_combobox_item_enables(int p_dlg_control_id, int p_list_enabled_state);
		void set_slider_range(int p_dlg_control_id, int low, int high);
		void set_slider_gradient(int p_dlg_control_id, int p_red_st, int p_green_st, int p_blue_st,
			int p_red_sp, int p_green_sp, int p_blue_sp);
		double get_slider_client_width(int p_dlg_control_id);
		void set_slider_ticfreq(int p_dlg_control_id, int ticfreq);
		int get_rangecontrol_value(int p_dlg_control_id);
		void set_slider_value(int p_dlg_control_id, int value);
		void set_rangecontrol_value(int p_dlg_control_id, int value);
		int get_datagrid_sel_index(int p_dlg_control_id);
		bool is_datagrid_row_selected(int p_dlg_control_id, int p_row_num);
		void select_datagrid_row(int p_dlg_control_id, int p_row_num, bool p_selected);
		void datagrid_scroll_into_view(int p_dlg_control_id, int p_row_num);
		void clear_datagrid(int p_dlg_control_id);
		int get_tab_index(int p_dlg_control_id, int p_tab_object_id);
		int get_tab_selected_index(int p_dlg_control_id);
		bool get_tab_title_name(int p_dlg_control_id, int p_tab_object_id, out string p_tab_title);
		bool set_tab_title_name(int p_dlg_control_id, int p_tab_object_id, string p_tab_title);
		bool get_window_title(int p_dlg_control_id, out string p_window_title);
		bool set_tab_index(int p_dlg_control_id, int index);
		bool get_translation(string p_uid_name, out string p_translation);
		void add_tab(int p_dialog_resource_id, int p_control_id, int p_insert_index, bool p_hide_tab_headers);
		void remove_tab(int p_dlg_resource_id, int p_tab_object_id);
		void get_foreground_color(int p_dlg_control_id, out byte p_transp, out byte p_red, out byte p_green,
			out byte p_blue);
		void set_foreground_color(int p_dlg_control_id, int p_red, int p_green, int p_blue);
		void get_window_pos(int p_dialog_resource_id, out int p_pos_x, out int p_pos_y, out int p_size_x,
			out int p_size_y);
		void set_window_pos(int p_dialog_resource_id, int p_pos_x, int p_pos_y, int p_size_x, int p_size_y);
		int set_fullscreen(int p_dialog_resource_id, string p_monitor_name);
		void start_timer(int p_dialog_resource_id, int p_milli_seconds, int p_timer_id);
		void stop_timer(int p_dialog_resource_id, int p_timer_id);
		void stop_all_timers(int p_dialog_resource_id);
		bool set_focus_and_select(int p_dlg_control_id);
		void get_shape_fill(int p_dlg_control_id, out byte p_red, out byte p_green, out byte p_blue);
		void set_shape_fill(int p_dlg_control_id, byte red, byte green, byte blue);
		void set_webbrowser_source(int p_dlg_control_id, string p_uri);
		void set_window_top_most(int p_dialog_resource_id, bool p_top_most);
		void bring_window_to_foreground(int p_dialog_resource_id);
		void set_debug_show_dialog_name(bool p_show_dialog_name);
		void set_app_name(string p_app_name, string p_dialog_namespace, string p_wpf_override_assembly,
			string p_dialog_icon_override, out string p_error_msg);
		void simulate_button(int p_dialog_resource_id, int p_button);
		bool get_persistent_data(string p_data_key, out string p_data_value, out int p_error_code);
		bool set_persistent_data(string p_data_key_value, int p_flush_later, out int p_error_code);
	}
	
	/// <summary>
	/// Keeps the dialog manager made last, for code that has no handle on it.
	/// </summary>
	public static class Dlgmgr
	{
		/// <summary>
		/// Null until set_this_dlgmgr runs; each later call replaces the stored reference.
		/// </summary>
		public static IDlgmgr m_this_dlgmgr;
		
		public static void set_this_dlgmgr(IDlgmgr p_dlgmgr)
		{
			m_this_dlgmgr = p_dlgmgr;
		}
	}
}

namespace wpfdialogs
{
	/// <summary>
	/// [Flags] lets values combine with OR; k_all_target_controls is the only bit defined.
	/// </summary>
	[Flags]
	public enum Retarget_flags: int 
	{
		k_all_target_controls = 1,
	}
	
	/// <summary>
	/// k_undefined takes -1, outside the 0 and 1 of the two defined states.
	/// </summary>
	public enum Context_menu_state: int
	{
		k_undefined = -1,
		k_is_private = 0,
		k_is_from_resource = 1,
	}
	
	/// <summary>
	/// The events sent to the host through On_event and On_notify.
	/// </summary>
	public enum Wpf_events: int
	{
		/// <summary>
		/// Members take implicit values counting up from 0 (k_button_tag is 0, k_opengl_lmousedown
		/// is 15), so adding or reordering a member changes the number every later event carries.
		/// </summary>
		k_button_tag,
		k_button_goto_field,
		k_button_state_changed,
		k_button_reset_items,
		k_text_changed_tag,
		k_range_control_tag,
		k_ok_combo,
		k_cancel_dialog,
		k_help_requested,
		k_list_selchanged,
		k_list_dblclicked,
		k_delete,
		k_dgrid_sort,
		k_ctxmenu_query,
		k_ctxmenu_command,
		k_opengl_lmousedown,
		k_opengl_lmouseup,
		k_opengl_mouse_move,
		k_opengl_mouse_leave,
		k_opengl_mouse_wheel,
		k_opengl_paint,
		k_opengl_keydown,
		k_drag_area_lmousedown,
		k_drag_area_lmouseup,
		k_drag_area_mouse_move,
		k_size_changed,
		k_tabselection_changed,
		k_navigation_starting,
		k_timer_notify,
		k_window_moved,
		k_file_dropped,
		/// <summary>
		/// The WPF_* members continue the same count, so WPF_TOOLTIP is 31.
		/// </summary>
		WPF_TOOLTIP,
		WPF_SELECTION_DISCONNECT,
		WPF_CONFIRM,
		WPF_POPDOWN_PROCESS,
		WPF_NOTIFY_TARGET,
	}
}

public delegate bool Element_callback(FrameworkElement p_element);

public delegate void Draw_command_callback(char p_command, double[] p_number_stack, string p_text);
