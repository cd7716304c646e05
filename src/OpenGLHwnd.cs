/*
 * Hosts a native child window inside WPF with its own OpenGL context. BuildWindowCore registers
 * the window class once per process and creates a small child window. It then picks a
 * double-buffered RGBA pixel format with depth, creates a context and makes it current, records
 * the DPI scale and sets default GL state. Each frame must be bracketed: start_draw takes a DC,
 * makes the context current, clears, pushes the matrix and builds the font lists once, and
 * end_draw pops, swaps, detaches and releases. Paint, key and mouse messages go to the
 * Wpf_dialog_resource given through set_dialog_resource.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Input;

namespace wpfdialogs
{
	//========================================
	public class OpenGLHwnd: HwndHost, IKeyboardInputSink
	{
	private IntPtr m_hwndHost;
	private static string m_sClassName = "OGLClassHwnd"; 
	/// <summary>
	/// Static, so every instance shares it and RegisterClassW runs at most once per process; it
	/// also becomes true when the class already exists.
	/// </summary>
	private static bool m_class_registered = false;
	private IntPtr m_hDC = IntPtr.Zero;
	private IntPtr m_hRC;
	/// <summary>
	/// Device pixels per 96-DPI unit, from GetDeviceCaps: at 144 DPI the scale is 144 / 96 = 1.5.
	/// </summary>
	private float m_scale_x;
	private float m_scale_y;
	private uint m_font_offset;
	/// <summary>
	/// True until start_draw builds the font display lists; DestroyWindowCore sets it back so that
	/// a new context gets new lists.
	/// </summary>
	private bool m_init_gl_lists = true;
	/// <summary>
	/// Static, so its window procedure delegate lives as long as the process-wide class that calls it.
	/// </summary>
	private static Win32.WNDCLASS m_wnd_class;
	private IntPtr m_last_focus = IntPtr.Zero;
	private UIElement m_last_ui_elem_focus = null;
	
	private Wpf_dialog_resource m_dialog_resource;

	internal const int
		WM_PAINT          = 0x000F,
		WM_MOUSEACTIVATE  = 0x0021,
		WM_KEYDOWN        = 0x0100,
		WM_CHAR           = 0x0102,
		WM_MOUSEMOVE      = 0x0200,
		WM_LBUTTONDOWN    = 0x0201,
		WM_MOUSEWHEEL     = 0x020A;
		
	internal const int  
		WS_CHILD          = 0x40000000,
		WS_VISIBLE        = 0x10000000,
	    WS_TABSTOP        = 0x00010000,
		WS_VSCROLL        = 0x00200000,
		WS_BORDER         = 0x00800000,
		LBS_NOTIFY        = 0x00000001,
		HOST_ID           = 0x00000002,
		LISTBOX_ID        = 0x00000001,
		
		VK_TAB            = 9,
		
		MK_SHIFT          = 0x0004,
		MK_CONTROL        = 0x0008,
		MK_ALT            = 0x0020;
	//========================================
	public uint get_font_offset()
	{
		return m_font_offset;
	}
	//========================================
	public float get_scale_x()
	{
		return m_scale_x;
	}
	//========================================
	public float get_scale_y()
	{
		return m_scale_y;
	}
	//========================================
	public void set_dialog_resource(Wpf_dialog_resource p_dialog_resource)
	{
		m_dialog_resource = p_dialog_resource;
	}
	//========================================
	private static IntPtr OpenGLHwndWindowProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
	{
		// HwndHost routes the hosted window's messages to the WndProc override, so the class
		// procedure only needs default handling.
		return Win32.DefWindowProcW(hWnd, msg, wParam, lParam);
	}
	//========================================
	private bool RegisterWindowClass()
	{
		if ( m_class_registered )
		{
			return true;
		}
		m_wnd_class = new Win32.WNDCLASS();       
		
		m_wnd_class.lpfnWndProc = new Win32.WndProc(OpenGLHwndWindowProc);
		m_wnd_class.lpszClassName = m_sClassName;
		m_wnd_class.hCursor = Win32.LoadCursor(IntPtr.Zero, 32512); // IDC_ARROW
		
		int error = 0;
		if ( Win32.RegisterClassW(ref m_wnd_class) == 0 )
		{
			error = Marshal.GetLastWin32Error();
			if ( error == 1410 ) // 1410=ERROR_CLASS_ALREADY_EXISTS
				error = 0;
		}
		
		if ( error == 0 )
		{
			m_class_registered = true;
			return true;
		}
		return false;
	}
	//==========================================
	protected override HandleRef BuildWindowCore(HandleRef hwndParent)
	{
		bool ok = true;
		
		m_hwndHost = IntPtr.Zero;
		m_hRC = IntPtr.Zero;
	
		ok = RegisterWindowClass();
		
		if ( ok )
		{
			// The starting size only needs to be valid; HwndHost resizes the child to its WPF
			// layout slot.
			const int width = 2;
			const int height = 2;			
			
			UInt32 dwExStyle = 0;
			UInt32 dwStyle = WS_VISIBLE | WS_CHILD;
			int x = 400;
			int y = 0;
			int w = width;
			int h = height;
			IntPtr hwndParentPtr = hwndParent.Handle;
			IntPtr hMenu = IntPtr.Zero;
			IntPtr hInstance = kernel32.GetModuleHandle("");
			
			m_hwndHost = Win32.CreateWindowEx(
				dwExStyle,
				m_sClassName,
				"",  
				dwStyle,
				x, y,
				w, h,
				hwndParentPtr,
				IntPtr.Zero,
				hInstance,
				0
			);
			if ( m_hwndHost == IntPtr.Zero ) 
			{
				Marshal.GetLastWin32Error();
				ok = false;
			}			
		}	
		
		IntPtr hDC = IntPtr.Zero;
		if ( ok )
		{
			hDC = Win32.GetDC(m_hwndHost);
			if ( hDC == IntPtr.Zero ) 
			{
				Marshal.GetLastWin32Error();
				ok = false;
			}
		}
		if ( ok )
		{
			Gdi32.GetPixelFormat(hDC);
			Marshal.GetLastWin32Error();
		}
		
		int pixelFormat = 0;
		Gdi32.PIXELFORMATDESCRIPTOR pixelFormatDesc = new Gdi32.PIXELFORMATDESCRIPTOR();
		// The descriptor must state its own size, 40 bytes, before ChoosePixelFormat reads it.
		pixelFormatDesc.nSize = (ushort)Marshal.SizeOf(typeof(Gdi32.PIXELFORMATDESCRIPTOR));
		pixelFormatDesc.nVersion = 1;
		pixelFormatDesc.dwFlags = Gdi32.PFD_DRAW_TO_WINDOW |
								  Gdi32.PFD_SUPPORT_OPENGL |
								  Gdi32.PFD_DOUBLEBUFFER;
		pixelFormatDesc.iPixelType = Gdi32.PFD_TYPE_RGBA;
		pixelFormatDesc.cColorBits = 24;
		
		pixelFormatDesc.cDepthBits = 32;
		pixelFormatDesc.iLayerType = Gdi32.PFD_MAIN_PLANE;

		if ( ok )
		{
			pixelFormat = Gdi32.ChoosePixelFormat(hDC, pixelFormatDesc);
			if ( pixelFormat == 0 ) 
			{
				Marshal.GetLastWin32Error();
				ok = false;
			}			
		}
		
		if ( ok && Gdi32.SetPixelFormat(hDC, pixelFormat, pixelFormatDesc) == 0) 
		{
			Marshal.GetLastWin32Error();
			ok = false;
		}
		
		if ( ok )
		{
			m_hRC = opengl32.wglCreateContext(hDC);
			if ( m_hRC == IntPtr.Zero ) 
			{
				Marshal.GetLastWin32Error();
				ok = false;
			}
		}
		
		if ( ok && opengl32.wglMakeCurrent(hDC, m_hRC) == 0) 
		{
			Marshal.GetLastWin32Error();
			ok = false;
		}
		if ( ok )
		{			
			// GetDeviceCaps reports pixels per inch, so dividing by the 96 DPI baseline gives the
			// scale factor, e.g. 120 / 96 = 1.25.
			m_scale_x = Gdi32.GetDeviceCaps(hDC, (int)Gdi32.DeviceCap.LOGPIXELSX ) / 96.0f; 
			m_scale_y = Gdi32.GetDeviceCaps(hDC, (int)Gdi32.DeviceCap.LOGPIXELSY ) / 96.0f;
			
			opengl32.glPolygonMode(opengl32.GL_FRONT, opengl32.GL_FILL);
			opengl32.glPolygonMode(opengl32.GL_BACK, opengl32.GL_FILL);
			opengl32.glEnable(opengl32.GL_CULL_FACE);
			opengl32.glDrawBuffer(opengl32.GL_BACK);
			opengl32.glEnable(opengl32.GL_BLEND);
			opengl32.glEnable(opengl32.GL_DEPTH_TEST);
			opengl32.glBlendFunc(opengl32.GL_SRC_ALPHA, opengl32.GL_ONE_MINUS_SRC_ALPHA);
			
			opengl32.glClearColor( 0.5F, 0.5F, 0.5F, 1.0F);
			opengl32.glGetError();
			
			opengl32.glEnable(opengl32.GL_DEPTH_TEST); 
			
			opengl32.glDisable(opengl32.GL_TEXTURE_2D);
			
		}
		
		// The setup DC is released on both paths; start_draw gets a new DC for each frame.
		if ( m_hwndHost != IntPtr.Zero && hDC != IntPtr.Zero )
		{
			Win32.ReleaseDC(m_hwndHost, hDC); 
		}
		
		if ( !ok)
		{
			// A zero handle tells HwndHost that no window was built.
			return new HandleRef(null, IntPtr.Zero);
		}		
		
		return new HandleRef(this, m_hwndHost);
	}
	//===========================================
	private void SetFocusOGLHwnd(IntPtr hWnd)
	{
		// Records the WPF element that had focus before the native window took it, so that Tab can
		// later move on from there.
		UIElement prev = Keyboard.FocusedElement as UIElement;
		if ( prev != null ) 
		{
			m_last_ui_elem_focus = prev;
		}
		m_last_focus = Win32.SetFocus(hWnd); 
	}
	//========================================
	protected override IntPtr WndProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
	{
		switch ( msg )
		{
		case WM_MOUSEACTIVATE: 
			SetFocusOGLHwnd(hWnd);
			break;
		case WM_CHAR:
			// A Tab character moves WPF focus to the element after the one recorded in
			// SetFocusOGLHwnd; if none was recorded, nothing happens.
			if ( (int)wParam == VK_TAB ) 
			{
				TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
				if(m_last_ui_elem_focus != null) 
				{
					m_last_ui_elem_focus.MoveFocus(tRequest);
				}     
			}
			break;
		case WM_PAINT:
		case WM_KEYDOWN:
		case WM_MOUSEMOVE:
		case WM_LBUTTONDOWN:
		case WM_MOUSEWHEEL:
			if ( m_dialog_resource != null )
			{
				// The resource's return value and its setting of handled are passed straight back,
				// skipping the handled = false below.
				return m_dialog_resource.opengl_draw_area_msg_hook(hWnd, msg, wParam, lParam, ref handled, this);
			}
			break;
		} 
		handled = false;
		return IntPtr.Zero;
	}
	
	bool IKeyboardInputSink.TabInto(TraversalRequest request)
	{
		// When focus is outside this host, Tab gives Win32 focus straight to the child window.
		if( !this.HasFocusWithinCore() ) 
		{
			SetFocusOGLHwnd(m_hwndHost);
			return true;
		}
		return base.TabIntoCore(request); 
	}
	
	//========================================
	protected override void DestroyWindowCore(HandleRef hwnd) 
	{
		// The context and its font lists go with the window; a rebuilt window makes new ones.
		if ( m_hRC != IntPtr.Zero )
		{
			opengl32.wglDeleteContext(m_hRC);
			m_hRC = IntPtr.Zero;
			m_init_gl_lists = true;
		}
		Win32.DestroyWindow(hwnd.Handle);
	}
	//========================================
	public void start_draw()
	{
		if ( m_hRC == IntPtr.Zero )
		{
			return;
		}
		
		// A fresh DC is taken for each frame and held in m_hDC until end_draw releases it, so
		// end_draw does nothing unless start_draw got this far.
		m_hDC = Win32.GetDC(m_hwndHost);
		if ( m_hDC == IntPtr.Zero )
		{
			return;
		}
		// The context is made current on every frame because end_draw detaches it.
		opengl32.wglMakeCurrent(m_hDC, m_hRC);
		opengl32.glClear(opengl32.GL_DEPTH_BUFFER_BIT | opengl32.GL_COLOR_BUFFER_BIT );
		opengl32.glPushMatrix();
	
		if ( m_init_gl_lists )
		{	
			opengl32.glNewList(1, opengl32.GL_COMPILE_AND_EXECUTE);
			opengl32.glEndList();/* Make sure lists are created */
		
			// Reserves one list per glyph below; they are freed with the context.
			m_font_offset = opengl32.glGenLists(255);
		
			// The stock GUI font is selected first so that the glyph lists use it; list
			// m_font_offset + c then draws character code c, e.g. 'A' (65) at m_font_offset + 65.
			Gdi32.SelectObject(m_hDC, Gdi32.GetStockObject(Gdi32.StockObjects.DEFAULT_GUI_FONT));
		
			opengl32.wglUseFontBitmapsW(m_hDC, 0, 255, m_font_offset);	
			m_init_gl_lists = false;
		}
		
	}
	//========================================
	public void end_draw()
	{
		if ( m_hRC == IntPtr.Zero )
		{
			return;
		}
		if ( m_hDC == IntPtr.Zero )
		{
			return;
		}
		
		// Pops the matrix pushed in start_draw, then shows the back buffer that BuildWindowCore
		// chose with glDrawBuffer(GL_BACK).
		opengl32.glPopMatrix();
		opengl32.glFinish();
		Gdi32.SwapBuffers(m_hDC);
		
		// The context is detached before its DC is released, and start_draw binds it again on the
		// next frame.
		opengl32.wglMakeCurrent(IntPtr.Zero, IntPtr.Zero);
		Win32.ReleaseDC(m_hwndHost, m_hDC); 
		m_hDC = IntPtr.Zero;
	}
	
	} // OpenGLHwnd
	//========================================
} // wpfdialogs namespace end
