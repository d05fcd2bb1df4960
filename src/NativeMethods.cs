/*
 * Declares, through DllImport, the OpenGL, GLU, GDI, user32 and C runtime entry points that
 * rendering uses, and builds small pointer-level helpers on top of them. These helpers read and
 * write native objects at fixed byte offsets: a string with a 16-byte inline buffer, an ordered
 * tree map from uint keys to ushort values, and colours, vectors, planes, matrices and a batched
 * vertex array. Memory comes from malloc and goes back through free, under the names new and
 * delete, so each buffer allocated here must be released through that same pair. The offsets
 * assume 4-byte pointers. Every gl and glu call needs a context made current on the calling thread
 * with wglMakeCurrent.
 */
using Xceed.Chart.GLCore;

internal unsafe partial class NativeMethods
{
    /// <summary>
    /// All imports below carry the same attributes. PreserveSig hands native return values back
    /// unchanged instead of turning failure codes into exceptions. SuppressUnmanagedCodeSecurity
    /// skips the runtime's security stack walk on each call, which matters for functions called
    /// once per vertex such as this one.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glNormal3f(float _x, float _y, float _z);

    /// <summary>
    /// Emits one vertex and is valid only between glBegin and glEnd; the vertex takes the normal
    /// and colour that are current at this moment.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glVertex3f(float _x, float _y, float _z);

    /// <summary>
    /// Counts bytes up to the first NUL, without counting the NUL; the argument must be
    /// NUL-terminated or the scan runs past the buffer.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
    public static extern uint strlen(sbyte* _Str);

    /// <summary>
    /// Unlike memcpy, it copies correctly when the two ranges overlap, which is the case
    /// StringInside detects for a source lying inside the string.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
    public static extern void* memmove(void* _Dst, void* _Src, uint _Size);

    /// <summary>
    /// GLboolean arguments are single bytes: 0 blocks writes to a channel and 1 allows them.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glColorMask(byte _red, byte _green, byte _blue, byte _alpha);

    /// <summary>
    /// 0 stops depth-buffer writes while depth testing can still run; 1 restores them.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glDepthMask(byte _flag);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", EntryPoint = "free")]
    public static extern void delete(void* _Ptr);

    /// <summary>
    /// Bound to malloc, so the memory is uninitialised; the two-argument overload further down
    /// allocates nothing and only returns its address.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", EntryPoint = "malloc")]
    public static extern void* @new(uint _Size);

    /// <summary>
    /// Acts on the texture bound to _target at the time of the call, so glBindTexture must come
    /// first.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glTexParameteri(uint _target, uint _pname, int _param);

    /// <summary>
    /// Sends queued commands without waiting; glFinish below instead blocks until every command has
    /// completed.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glFlush();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
    public static extern void length_error(std._String_base* _String);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
    public static extern void __CxxUnregisterExceptionObject(void* _ObjectUwninding, int _FrameUnwinding);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
    public static extern void _CxxThrowException(void* _Object, _s__ThrowInfo* _ThrowInfo);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
    public static extern int __CxxRegisterExceptionObject(void* _ObjectUnwinding, void* _ExcepRegistration);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
    public static extern int __CxxQueryExceptionSize();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
    public static extern int __CxxDetectRethrow(void* _ExPtr);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
    public static extern int __CxxExceptionFilter(void* _ImageBase, void* _PExceptionObject, int _CatchingTypes, void* _EstablisherFrame);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
    public static extern void invalid_argument(std._String_base* _String);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
    public static extern void logic_error(exception* _Message);

    /// <summary>
    /// Also free, so arrays and single blocks are released the same way; VertexArrayFree uses it
    /// for the three vertex buffers.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", EntryPoint = "free")]
    public static extern void delete_array(void* _Ptr);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
    public static extern exception* exception_construct(exception* _This, exception* _Right);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
    public static extern exception* exception_construct(exception* _This);

    /// <summary>
    /// Frees a GDI object such as a bitmap, palette or font; the object must not be selected into a
    /// device context at that point, so the previous object returned by SelectObject is selected
    /// back first.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern int DeleteObject(void* _Ptr);

    /// <summary>
    /// Takes UTF-16 text and a character count c, so the string needs no terminator; the size is
    /// measured with the font currently selected into hdc.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern int GetTextExtentPoint32W(HDC__* hdc, ushort* lpString, int c, tagSIZE* psizl);

    /// <summary>
    /// Reports the metrics of the font selected into hdc, so that font is selected before the call.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern int GetTextMetricsA(HDC__* hdc, tagTEXTMETRICA* lptm);

    /// <summary>
    /// Returns the object that was selected before, which the caller keeps and selects back before
    /// the DC is released or the new object deleted.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern void* SelectObject(HDC__* hdc, void* h);

    /// <summary>
    /// Each DC obtained from GetDC comes back here with the same window handle; a DC from
    /// CreateCompatibleDC goes to DeleteDC instead.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern int ReleaseDC(HWND__* hWnd, HDC__* hDC);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern HDC__* GetDC(HWND__* hWnd);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glEnd();

    /// <summary>
    /// Opens a primitive of the given mode. Until glEnd only vertex-attribute calls such as
    /// glVertex3f, glNormal3f and glColor3f are allowed, and glGetError is not.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glBegin(uint _mode);

    /// <summary>
    /// Only stores the colour; glClear with the colour buffer bit does the clearing.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glClearColor(float _red, float _green, float _blue, float _alpha);

    /// <summary>
    /// Bits ORed into _mask clear several buffers in one call, each to the value last set with
    /// glClearColor or glClearDepth.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glClear(uint _mask);

    /// <summary>
    /// Sets alpha to 1, so ColorApply, which calls it, always draws with alpha 1 whatever the
    /// colour's a field holds.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glColor3f(float _red, float _green, float _blue);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glEnable(uint _cap);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glVertex3d(double _x, double _y, double _z);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glDisable(uint _cap);

    /// <summary>
    /// malloc again: the memory is neither constructed nor zeroed, and callers pass sizes in bytes,
    /// as MatrixResize does with width*height*4.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", EntryPoint = "malloc")]
    public static extern void* new_array(uint _Size);

    /// <summary>
    /// Binds the context to the calling thread, and a null hglrc unbinds it; each gl and glu call
    /// acts on whichever context is current on the thread making it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern int wglMakeCurrent(HDC__* hDC, HGLRC__* hglrc);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glFinish();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern int GetDeviceCaps(HDC__* hdc, int i);

    /// <summary>
    /// Writes the address of the bitmap's pixel memory to *ppvBits; that memory belongs to the
    /// bitmap and is released by DeleteObject on the bitmap, never by delete.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern HBITMAP__* CreateDIBSection(HDC__* hdc, tagBITMAPINFO* pbmi, uint iUsage, void** ppvBits, void* hSection, uint dwOffset);

    /// <summary>
    /// Creates a memory DC that needs a bitmap selected into it before drawing, and that is freed
    /// by DeleteDC.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern HDC__* CreateCompatibleDC(HDC__* hdc);

    /// <summary>
    /// rop picks the raster operation that combines source and destination pixels.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern int BitBlt(HDC__* hdc, int x, int y, int cx, int cy, HDC__* hdcSrc, int x1, int y1, uint rop);

    /// <summary>
    /// Both origin setters write the previous origin to lppt when it is not null, so the caller can
    /// restore it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern int SetViewportOrgEx(HDC__* hdc, int x, int y, tagPOINT* lppt);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern int SetWindowOrgEx(HDC__* hdc, int x, int y, tagPOINT* lppt);

    /// <summary>
    /// Takes a level returned by SaveDC, or a negative number counted back from the latest save.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern int RestoreDC(HDC__* hdc, int nSavedDC);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern int DeleteDC(HDC__* hdc);

    /// <summary>
    /// Returns the saved level, or 0 on failure.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern int SaveDC(HDC__* hdc);

    /// <summary>
    /// The DC must already have a pixel format set with SetPixelFormat, or creation fails.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern HGLRC__* wglCreateContext(HDC__* hdc);

    /// <summary>
    /// Multiplies the current matrix, so it normally follows glMatrixMode and glLoadIdentity rather
    /// than being applied on top of other transforms.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("glu32.dll")]
    public static extern void gluLookAt(double eyex, double eyey, double eyez, double centerx, double centery, double centerz, double upx, double upy, double upz);

    /// <summary>
    /// The angle is in degrees, unlike the radians VectorRotateZ takes.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glRotatef(float _angle, float _x, float _y, float _z);

    /// <summary>
    /// Reads 16 floats in column-major order; MatrixData of a 4x4 GLMatrix points at exactly 16.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glMultMatrixf(float* m);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glScalef(float _x, float _y, float _z);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glTranslatef(float _x, float _y, float _z);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glLoadIdentity();

    /// <summary>
    /// Selects the stack that the following matrix calls, including glPushMatrix and glPopMatrix,
    /// change.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glMatrixMode(uint _mode);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glOrtho(double _left, double _right, double _bottom, double _top, double _zNear, double _zFar);

    /// <summary>
    /// Returns one recorded error and clears it; 0 means none, so looping until 0 drains every
    /// pending error.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern uint glGetError();

    /// <summary>
    /// The caller's buffer must hold as many ints as pname yields, for example four for the
    /// viewport that gluProject takes.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glGetIntegerv(uint pname, int* @params);

    /// <summary>
    /// A matrix query such as modelview or projection fills sixteen doubles, the form gluProject
    /// expects.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glGetDoublev(uint pname, double* @params);

    /// <summary>
    /// Maps an object point through model, proj and view to window coordinates, whose y counts up
    /// from the bottom of the viewport; returns nonzero on success.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("glu32.dll")]
    public static extern int gluProject(double objx, double objy, double obz, double* model, double* proj, int* view, double* winx, double* winy, double* winz);

    /// <summary>
    /// Must balance glPushMatrix on the same matrix stack; an extra pop records a stack underflow
    /// error.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glPopMatrix();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glPushMatrix();

    /// <summary>
    /// Reads _count elements starting at _first from each enabled client array, at the pointers
    /// last given, so those buffers must stay allocated and filled when this call runs.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glDrawArrays(uint _mode, int _first, int _count);

    /// <summary>
    /// Only records the pointer and layout, and nothing is read until glDrawArrays; stride 0 means
    /// tightly packed, here three floats per vertex.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glVertexPointer(int _size, uint _type, int _stride, void* _ptr);

    /// <summary>
    /// Returns the class atom, or 0 on failure.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern ushort RegisterClassA(tagWNDCLASSA* _Param_1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern HICON__* LoadCursorA(HINSTANCE__* _Param_1, sbyte* _Param_2);

    /// <summary>
    /// glDrawArrays reads a client array only while its state is enabled, whatever pointer was set
    /// for it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glEnableClientState(uint _array);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glBlendFunc(uint _sfactor, uint _dfactor);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glHint(uint _target, uint _mode);

    /// <summary>
    /// Which faces are dropped depends on the winding chosen with glFrontFace, and culling happens
    /// only while GL_CULL_FACE is enabled.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glCullFace(uint _mode);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glFrontFace(uint _mode);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glDepthFunc(uint _func);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glClearDepth(double _depth);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glDisableClientState(uint _array);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glAccum(uint _op, float _value);

    /// <summary>
    /// Each of the 16 bits of _pattern covers _factor pixels, and the pattern is used only while
    /// line stipple is enabled.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glLineStipple(int _factor, ushort _pattern);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glLineWidth(float _width);

    /// <summary>
    /// _params points at as many floats as _pname needs, four for a colour.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glMaterialfv(uint _face, uint _pname, float* _params);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glColor4f(float _red, float _green, float _blue, float _alpha);

    /// <summary>
    /// Reads four floats: red, green, blue and alpha.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glColor4fv(float* _param);

    /// <summary>
    /// Takes four doubles a, b, c, d in the modelview space current at the call; PlaneGetValues
    /// yields floats, so they must be copied into doubles before use here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glClipPlane(uint _plane, double* _param);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glPolygonOffset(float _factor, float _units);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glLightModeli(uint _pname, int _param);

    /// <summary>
    /// Returns a GLboolean byte that is nonzero when the capability is enabled.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern byte glIsEnabled(uint _cap);

    /// <summary>
    /// Called with nPairs 0 and a null buffer, it returns the number of pairs, so the buffer can be
    /// sized for a second call.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern uint GetKerningPairsA(HDC__* hdc, uint nPairs, tagKERNINGPAIR* lpKernPair);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glLightModelfv(uint _pname, float* _params);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glLightf(uint _light, uint _pname, float _param);

    /// <summary>
    /// Light positions are transformed by the modelview current at the call, so they are set after
    /// the camera transform.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glLightfv(uint _light, uint _pname, float* _params);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glDepthRange(double _zNear, double _zFar);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern uint GetPaletteEntries(HPALETTE__* hpal, uint iStartIndex, uint nEntries, tagPALETTEENTRY* pPalEntries);

    /// <summary>
    /// The palette is freed with DeleteObject once no DC has it selected.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern HPALETTE__* CreatePalette(tagLOGPALETTE* lplgpl);

    /// <summary>
    /// c is the byte size of pv's buffer; for a bitmap handle the buffer receives a BITMAP
    /// structure.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern int GetObjectA(void* h, int c, void* pv);

    /// <summary>
    /// Acts on the palette selected into hdc, so SelectPalette comes first.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern uint RealizePalette(HDC__* hdc);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern HPALETTE__* SelectPalette(HDC__* hdc, HPALETTE__* hPal, int bForceBkgd);

    /// <summary>
    /// Changes the colour table of the DIB section selected into hdc, which applies to bitmaps of 8
    /// bits per pixel or fewer.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern uint SetDIBColorTable(HDC__* hdc, uint uStartIndex, uint cEntries, tagRGBQUAD* pColors);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glPointSize(float _size);

    /// <summary>
    /// A context still current on another thread cannot be deleted, so it is unbound there with
    /// wglMakeCurrent first.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern int wglDeleteContext(HGLRC__* hglrc);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glViewport(int _x, int _y, int _width, int _height);

    /// <summary>
    /// Returns a COLORREF with red in the low byte, or CLR_INVALID when the point lies outside the
    /// clipping region.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern uint GetPixel(HDC__* hdc, int x, int y);

    /// <summary>
    /// A window's pixel format can be set only once, so a second call on the same window fails.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern int SetPixelFormat(HDC__* hdc, int iPixelFormat, tagPIXELFORMATDESCRIPTOR* ppfd);

    /// <summary>
    /// nBytes is the descriptor size; the return value is the highest format index, so the call
    /// also counts the available formats.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern int DescribePixelFormat(HDC__* hdc, int iPixelFormat, uint nBytes, tagPIXELFORMATDESCRIPTOR* ppfd);

    /// <summary>
    /// Returns a 1-based index of the closest match, or 0 on failure.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern int ChoosePixelFormat(HDC__* hdc, tagPIXELFORMATDESCRIPTOR* ppfd);

    /// <summary>
    /// Normals always have three components, which is why there is no size argument.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glNormalPointer(uint _type, int _stride, void* _ptr);

    /// <summary>
    /// Silently skips zeros and names that are not textures; each name made by glGenTextures is
    /// freed here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glDeleteTextures(int n, uint* textures);

    /// <summary>
    /// Rows are read with the unpack alignment set by glPixelStorei, four bytes unless changed,
    /// which matters for rows whose byte width is not a multiple of it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glTexImage2D(uint _target, int _level, int _internalFormat, int _width, int _height, int _border, uint _format, uint _type, void* _pixels);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glPixelStorei(uint _pname, int _param);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glBindTexture(uint _target, uint _texture);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glGenTextures(int _number, uint* _textures);

    /// <summary>
    /// Eye-linear planes are transformed by the modelview current at the call.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glTexGenfv(uint _coord, uint _pname, float* _params);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glTexGeni(uint _coord, uint _pname, int _param);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glTexCoordPointer(int _size, uint _type, int _stride, void* _pointer);

    /// <summary>
    /// A null lpRect marks the whole client area; a nonzero bErase asks for the background to be
    /// erased.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern int InvalidateRect(HWND__* hWnd, tagRECT* lpRect, int bErase);

    /// <summary>
    /// Mouse input goes to hWnd until ReleaseCapture is called.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern HWND__* SetCapture(HWND__* hWnd);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern int ReleaseCapture();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    public static extern int SwapBuffers(HDC__* hdc);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern int MoveWindow(HWND__* hWnd, int X, int Y, int nWidth, int nHeight, int bRepaint);

    /// <summary>
    /// Writes width*height pixels into _pixels, each row padded to the pack alignment set by
    /// glPixelStorei; sizing the buffer is the caller's job.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("opengl32.dll")]
    public static extern void glReadPixels(int _x, int _y, int _width, int _height, uint _format, uint _type, void* _pixels);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern HWND__* GetParent(HWND__* hWnd);

    /// <summary>
    /// Waits for the window procedure to return; wParam and lParam are declared here as 32-bit
    /// values.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern int SendMessageA(HWND__* hWnd, uint Msg, uint wParam, int lParam);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern int DestroyWindow(HWND__* hWnd);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern int IsWindow(HWND__* hWnd);

    /// <summary>
    /// Returns the previous value of the field that nIndex selects.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern int SetWindowLongA(HWND__* hWnd, int nIndex, int dwNewLong);

    /// <summary>
    /// Class and window names are ANSI and NUL-terminated; the call returns null on failure.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern HWND__* CreateWindowExA(uint dwExStyle, sbyte* lpClassName, sbyte* lpWindowName, uint dwStyle, int X, int Y, int nWidth, int nHeight, HWND__* hWndParent, HMENU__* hMenu, HINSTANCE__* hInstance, void* lpParam);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
    public static extern int array_unwind(void* _Ptr, uint _Size, void* _Destructor);

    /// <summary>
    /// The map's word at offset 4 holds its head node, which also serves as the end position, so
    /// end is just that pointer copied into the caller's iterator; result is returned so calls can
    /// nest.
    /// </summary>
    public static unsafe std.map.iterator* MapEnd(std.map* map, std.map.iterator* result)
    {
        *(int*)result = *(int*)((byte*)map + 4);
        return result;
    }

    /// <summary>
    /// A fresh iterator holds a null node: it can be compared but not dereferenced.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.map.iterator* IteratorConstruct(std.map.iterator* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    /// <summary>
    /// Node values start 12 bytes in, after the left, parent and right links, so the pair is found
    /// by adding 12 to the node pointer the iterator holds.
    /// </summary>
    public static unsafe std.pair* IteratorDereference(std.map.iterator* iterator)
    {
        return (std.pair*)(*(byte**)iterator + 12);
    }

    /// <summary>
    /// Two iterators are equal exactly when they hold the same node address; the pointer is read as
    /// an int, which relies on 4-byte pointers.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ConstIteratorEquals(std.map.const_iterator* iterator, std.map.const_iterator* _Right)
    {
        return *(int*)iterator == *(int*)_Right;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ConstIteratorNotEquals(std.map.const_iterator* iterator, std.map.const_iterator* _Right)
    {
        return *(int*)iterator != *(int*)_Right;
    }

    /// <summary>
    /// The key is the pair's first field, so it shares the value's address, node+12.
    /// </summary>
    public static unsafe uint* NodeKey(std.tree_value._Node* _Pnode)
    {
        return (uint*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// Stores the node that LowerBoundNode returns for *_Keyval into result and returns result.
    /// </summary>
    public static unsafe std.map.iterator* MapLowerBound(std.map* map, std.map.iterator* result, uint* _Keyval)
    {
        *(std.tree_value._Node**)result = LowerBoundNode(map, _Keyval);
        return result;
    }

    /// <summary>
    /// This is a plain unsigned comparison, and the comparer carries no state and is not read;
    /// uint.MaxValue therefore sorts after every other key.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool KeyLess(std.less* comparer, uint* _Left, uint* _Right)
    {
        return *_Left < *_Right;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.map.iterator* IteratorConstruct(std.map.iterator* iterator, std.tree_value._Node* _Pnode)
    {
        *(std.tree_value._Node**)iterator = _Pnode;
        return iterator;
    }

    /// <summary>
    /// Gives the same address as IteratorDereference and ConstIteratorValue.
    /// </summary>
    public static unsafe std.pair* IteratorArrow(std.map.iterator* iterator)
    {
        return (std.pair*)(*(byte**)iterator + 12);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.map.const_iterator* ConstIteratorConstruct(std.map.const_iterator* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    /// <summary>
    /// The node pointer sits at offset 0 of every iterator, which is what lets the iterator and
    /// const_iterator casts elsewhere in this class work.
    /// </summary>
    public static unsafe std.tree_value._Node* ConstIteratorNode(std.map.const_iterator* iterator)
    {
        return *(std.tree_value._Node**)iterator;
    }

    /// <summary>
    /// Copies the uint key to offset 0 and the ushort value to offset 4; bytes 6 and 7 of the
    /// 8-byte value area are not written.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.pair* PairConstruct(std.pair* pair, uint* _Val1, ushort* _Val2)
    {
        *(uint*)pair = *_Val1;
        *(ushort*)((byte*)pair + 4) = *_Val2;
        return pair;
    }

    /// <summary>
    /// Byte 21 marks a nil node; MapErase reads it at the same offset to know where a branch ends.
    /// </summary>
    public static unsafe sbyte* NodeIsNil(std.tree_value._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 21);
    }

    /// <summary>
    /// The left link is at offset 0, the parent at 4 and the right at 8; each accessor returns the
    /// address of the link, so callers can rewrite it.
    /// </summary>
    public static unsafe std.tree_value._Node** NodeLeft(std.tree_value._Node* _Pnode)
    {
        return (std.tree_value._Node**)_Pnode;
    }

    public static unsafe std.tree_value._Node** NodeParent(std.tree_value._Node* _Pnode)
    {
        return (std.tree_value._Node**)((byte*)_Pnode + 4);
    }

    public static unsafe std.tree_value._Node** NodeRight(std.tree_value._Node* _Pnode)
    {
        return (std.tree_value._Node**)((byte*)_Pnode + 8);
    }

    public static unsafe std.pair* NodeValue(std.tree_value._Node* _Pnode)
    {
        return (std.pair*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// The element count is kept at offset 8 of the map, so reading it needs no walk.
    /// </summary>
    public static unsafe uint MapSize(std.map* map)
    {
        return *(uint*)((byte*)map + 8);
    }

    /// <summary>
    /// MapLeftmost, MapRoot and MapRightmost all start from the head node stored at map offset 4,
    /// and return the address of its link at offset 0, 4 or 8 respectively.
    /// </summary>
    public static unsafe std.tree_value._Node** MapRightmost(std.map* map)
    {
        return (std.tree_value._Node**)(*(byte**)((byte*)map + 4) + 8);
    }

    public static unsafe uint* PairKey(std.pair* _Val)
    {
        return (uint*)_Val;
    }

    /// <summary>
    /// The allocators hold no state, so copying one only returns the target.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.allocator* AllocatorConstruct(std.allocator* allocator, std.allocator* __unnamed000)
    {
        return allocator;
    }

    /// <summary>
    /// Frees with free whatever the count; the size argument is ignored.
    /// </summary>
    public static unsafe void NodeDeallocate(std.node_allocator* allocator, std.tree_value._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Reuses the const_iterator step, since both kinds hold only a node pointer; the iterator
    /// changes in place and is returned.
    /// </summary>
    public static unsafe std.map.iterator* IteratorIncrement(std.map.iterator* iterator)
    {
        NextNode((std.map.const_iterator*)iterator);
        return iterator;
    }

    public static unsafe std.map.iterator* IteratorDecrement(std.map.iterator* iterator)
    {
        PreviousNode((std.map.const_iterator*)iterator);
        return iterator;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.map.const_iterator* ConstIteratorConstruct(std.map.const_iterator* iterator, std.tree_value._Node* _Pnode)
    {
        *(std.tree_value._Node**)iterator = _Pnode;
        return iterator;
    }

    public static unsafe std.pair* ConstIteratorValue(std.map.const_iterator* iterator)
    {
        return (std.pair*)(*(byte**)iterator + 12);
    }

    /// <summary>
    /// The string is first reset to the empty inline state (capacity 15, size 0, terminator
    /// written) so that StringAssign sees a valid string before copying. _Ptr must be a non-null,
    /// NUL-terminated string.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.basic_string* StringConstruct(std.basic_string* str, sbyte* _Ptr)
    {
        *(int*)((byte*)str + 24) = 15;
        *(int*)((byte*)str + 20) = 0;
        *(sbyte*)((byte*)str + 4) = 0;
        // For "chart", strlen returns 5, so StringAssign receives five characters; the terminator
        // is not counted.
        uint length = strlen(_Ptr);
        StringAssign(str, _Ptr, length);
        return str;
    }

    /// <summary>
    /// Byte 20 holds the colour, next to the nil flag at 21; the node is 24 bytes long, matching
    /// the 24 per node that NodeAllocate requests.
    /// </summary>
    public static unsafe sbyte* NodeColor(std.tree_value._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 20);
    }

    /// <summary>
    /// A fixed limit that ignores the map; AllocatorMaxSize returns the same number.
    /// </summary>
    public static unsafe uint MapMaxSize(std.map* map)
    {
        return 536870911u;
    }

    public static unsafe std.tree_value._Node** MapLeftmost(std.map* map)
    {
        return (std.tree_value._Node**)(*(byte**)((byte*)map + 4));
    }

    public static unsafe std.tree_value._Node** MapRoot(std.map* map)
    {
        return (std.tree_value._Node**)(*(byte**)((byte*)map + 4) + 4);
    }

    /// <summary>
    /// Computes the same address as MapRoot, the head node's parent link.
    /// </summary>
    public static unsafe std.tree_value._Node** MapRootPointer(std.map* map)
    {
        return (std.tree_value._Node**)(*(byte**)((byte*)map + 4) + 4);
    }

    public static unsafe std.map.const_iterator* ConstIteratorIncrement(std.map.const_iterator* iterator)
    {
        NextNode(iterator);
        return iterator;
    }

    public static unsafe std.map.const_iterator* ConstIteratorDecrement(std.map.const_iterator* iterator)
    {
        PreviousNode(iterator);
        return iterator;
    }

    /// <summary>
    /// Measures with strlen and passes the length to the three-argument overload, so _Ptr must be
    /// non-null and NUL-terminated here as well.
    /// </summary>
    public static unsafe std.basic_string* StringAssign(std.basic_string* str, sbyte* _Ptr)
    {
        uint length = strlen(_Ptr);
        return StringAssign(str, _Ptr, length);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.char_allocator* CharAllocatorConstruct(std.char_allocator* allocator)
    {
        return allocator;
    }

    public static unsafe uint AllocatorMaxSize(std.allocator* allocator)
    {
        return 536870911u;
    }

    /// <summary>
    /// Gets _Count*24 bytes from malloc, uninitialised, so the links, value, colour and nil byte
    /// must all be written before the node joins a tree.
    /// </summary>
    public static unsafe std.tree_value._Node* NodeAllocate(std.node_allocator* allocator, uint _Count)
    {
        return (std.tree_value._Node*)@new(_Count * 24u);
    }

    /// <summary>
    /// This reports whether _Ptr points into the current characters, over the range [data,
    /// data+size), which tells whether a source aliases the string itself.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool StringInside(std.basic_string* str, sbyte* _Ptr)
    {
        sbyte* data;
        // A capacity of 16 or more means the characters live on the heap and offset 4 holds their
        // address; below that they sit in the 16-byte buffer at offset 4 itself.
        if (16u <= *(uint*)((byte*)str + 24))
            data = *(sbyte**)((byte*)str + 4);
        else
            data = (sbyte*)((byte*)str + 4);
        // For an inline "abc" of size 3 stored at str+4, pointers str+4 to str+6 count as inside,
        // while str+7, where the terminator sits, counts as outside because the end is exclusive.
        if (_Ptr < data || data + *(uint*)((byte*)str + 20) <= _Ptr)
            return false;
        return true;
    }

    /// <summary>
    /// Same as NodeAllocate without an allocator; the second argument is not read.
    /// </summary>
    public static unsafe std.tree_value._Node* AllocateNodes(uint _Count, std.tree_value._Node* __unnamed001)
    {
        return (std.tree_value._Node*)@new(_Count * 24u);
    }

    public static unsafe void CharAssign(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// One below the uint.MaxValue that CharAllocatorMaxSize reports.
    /// </summary>
    public static unsafe uint StringMaxSize(std.basic_string* str)
    {
        return 4294967294u;
    }

    public static unsafe uint CharAllocatorMaxSize(std.char_allocator* allocator)
    {
        return uint.MaxValue;
    }

    /// <summary>
    /// Allocates one byte per char, uninitialised; CharDeallocate and StringTidy give it back
    /// through free.
    /// </summary>
    public static unsafe sbyte* CharAllocate(std.char_allocator* allocator, uint _Count)
    {
        return (sbyte*)@new(_Count);
    }

    public static unsafe sbyte* AllocateChars(uint _Count, sbyte* __unnamed001)
    {
        return (sbyte*)@new(_Count);
    }

    /// <summary>
    /// Same choice as StringInside: in the empty state with capacity 15 it returns str+4 itself,
    /// and with capacity 31 it returns the heap address stored at str+4.
    /// </summary>
    public static unsafe sbyte* StringPointer(std.basic_string* str)
    {
        if (16u <= *(uint*)((byte*)str + 24))
            return *(sbyte**)((byte*)str + 4);
        return (sbyte*)((byte*)str + 4);
    }

    /// <summary>
    /// The size is kept at offset 20 and the capacity at offset 24.
    /// </summary>
    public static unsafe uint StringSize(std.basic_string* str)
    {
        return *(uint*)((byte*)str + 20);
    }

    /// <summary>
    /// Uses memmove rather than memcpy, so the source may overlap the destination.
    /// </summary>
    public static unsafe sbyte* CharMove(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        return (sbyte*)memmove(_First1, _First2, _Count);
    }

    /// <summary>
    /// Identical to StringPointer.
    /// </summary>
    public static unsafe sbyte* StringConstPointer(std.basic_string* str)
    {
        if (16u <= *(uint*)((byte*)str + 24))
            return *(sbyte**)((byte*)str + 4);
        return (sbyte*)((byte*)str + 4);
    }

    public static unsafe uint CharLength(sbyte* _First)
    {
        return strlen(_First);
    }

    /// <summary>
    /// The message string sits 12 bytes into the error object, so the returned pointer lives only
    /// as long as that object and its string.
    /// </summary>
    public static unsafe sbyte* LogicErrorWhat(std.logic_error* error)
    {
        return StringConstPointer((std.basic_string*)((byte*)error + 12));
    }

    public static unsafe void delete(void* __unnamed000, void* __unnamed001)
    {
    }

    /// <summary>
    /// This is placement new: no memory is allocated and _Where is returned as it is. The matching
    /// two-argument delete above does nothing.
    /// </summary>
    public static unsafe void* @new(uint __unnamed000, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// The count is ignored, since free releases the whole block.
    /// </summary>
    public static unsafe void CharDeallocate(std.char_allocator* allocator, sbyte* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_value* StringValueConstruct(std.string_value* value, std.char_allocator* _Al)
    {
        return value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.char_allocator* CharAllocatorConstruct(std.char_allocator* allocator, std.char_allocator* __unnamed000)
    {
        return allocator;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.basic_string* StringConstruct(std.basic_string* str, std.basic_string* _Right)
    {
        *(int*)((byte*)str + 24) = 15;
        *(int*)((byte*)str + 20) = 0;
        *(sbyte*)((byte*)str + 4) = 0;
        // Passes position 0 and a count of uint.MaxValue, so how much of _Right gets copied is
        // settled by that overload; the reset above first gives it a valid empty target.
        StringAssign(str, _Right, 0u, uint.MaxValue);
        return str;
    }

    /// <summary>
    /// Frees the heap buffer only when capacity is 16 or more, then returns to the empty inline
    /// state; calling it twice therefore frees only once and leaves the string usable.
    /// </summary>
    public static unsafe void StringTidy(std.basic_string* str)
    {
        if (16u <= *(uint*)((byte*)str + 24))
            delete(*(void**)((byte*)str + 4));
        *(int*)((byte*)str + 24) = 15;
        *(int*)((byte*)str + 20) = 0;
        *(sbyte*)((byte*)str + 4) = 0;
    }

    /// <summary>
    /// Zeroes all four channels, alpha included; ColorConstruct without arguments does the same.
    /// </summary>
    public static unsafe void ColorClear(GLInternalColor* color)
    {
        color->r = 0f;
        color->g = 0f;
        color->b = 0f;
        color->a = 0f;
    }

    public static unsafe void ColorApply(GLInternalColor* color)
    {
        glColor3f(color->r, color->g, color->b);
    }

    /// <summary>
    /// Leaves z as it was.
    /// </summary>
    public static unsafe void VectorSetXY(GLInternalVector* vector, float x, float y)
    {
        vector->x = x;
        vector->y = y;
    }

    /// <summary>
    /// Returns the target so assignments can be chained; copying a vector onto itself changes
    /// nothing, since each field is read before it is written.
    /// </summary>
    public static unsafe GLInternalVector* VectorAssign(GLInternalVector* vector, GLInternalVector* rSource)
    {
        vector->x = rSource->x;
        vector->y = rSource->y;
        vector->z = rSource->z;
        return vector;
    }

    /// <summary>
    /// Set the normal with VectorNormal before this call, not after, because the vertex captures
    /// the normal current when it is issued.
    /// </summary>
    public static unsafe void VectorVertex(GLInternalVector* vector)
    {
        glVertex3f(vector->x, vector->y, vector->z);
    }

    public static unsafe void VectorNormal(GLInternalVector* vector)
    {
        glNormal3f(vector->x, vector->y, vector->z);
    }

    /// <summary>
    /// The buffer stays owned by the matrix; MatrixFree, MatrixSetData and a size-changing
    /// MatrixResize free it, after which this pointer must not be used.
    /// </summary>
    public static unsafe float* MatrixData(GLMatrix* matrix)
    {
        return matrix->data;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe GLColorConverter* ColorConverterConstruct(GLColorConverter* converter)
    {
        return converter;
    }

    public static unsafe void VectorSet(GLInternalVector* vector, float x, float y, float z)
    {
        vector->x = x;
        vector->y = y;
        vector->z = z;
    }

    /// <summary>
    /// This is the Euclidean length, so (3,4,0) gives 5; the squares are floats, so a component
    /// above about 1.8e19 makes the result infinite.
    /// </summary>
    public static unsafe float VectorLength(GLInternalVector* vector)
    {
        float z = vector->z;
        float y = vector->y;
        float x = vector->x;
        return (float)System.Math.Sqrt(x * x + y * y + z * z);
    }

    /// <summary>
    /// Writes vA × vB, so (1,0,0) × (0,1,0) gives (0,0,1). The output must be a third vector: if it
    /// were vA or vB, the new x would be read when computing y and z.
    /// </summary>
    public static unsafe void VectorCross(GLInternalVector* vector, GLInternalVector* vA, GLInternalVector* vB)
    {
        vector->x = vB->z * vA->y - vA->z * vB->y;
        vector->y = vA->z * vB->x - vA->x * vB->z;
        vector->z = vA->x * vB->y - vB->x * vA->y;
    }

    /// <summary>
    /// A zero vector is left unchanged instead of being divided by zero; (3,4,0) has length 5 and
    /// becomes (0.6,0.8,0).
    /// </summary>
    public static unsafe void VectorNormalize(GLInternalVector* vector)
    {
        float z = vector->z;
        float y = vector->y;
        float x = vector->x;
        float length = (float)System.Math.Sqrt(x * x + y * y + z * z);
        if (length != 0f)
        {
            float inverse = 1f / length;
            vector->x = inverse * vector->x;
            vector->y = inverse * vector->y;
            vector->z = inverse * vector->z;
        }
    }

    /// <summary>
    /// Bit 0 of flags decides whether the GLVertexArray block itself is freed after its buffers;
    /// with the bit clear only the buffers go. The pointer is returned either way and must not be
    /// used after a free.
    /// </summary>
    public static unsafe void* VertexArrayDelete(GLVertexArray* array, uint flags)
    {
        VertexArrayFree(array);
        if ((flags & 1u) != 0u)
            delete(array);
        return array;
    }

    /// <summary>
    /// Follows the same flag rule as VertexArrayDelete, tearing down the tree before the optional
    /// free.
    /// </summary>
    public static unsafe void* KerningPairsDelete(GLKerningPairs* pairs, uint flags)
    {
        KerningPairsDestroy(pairs);
        if ((flags & 1u) != 0u)
            delete(pairs);
        return pairs;
    }

    /// <summary>
    /// The cast treats the start of the kerning object as its tree.
    /// </summary>
    public static unsafe void KerningPairsDestroy(GLKerningPairs* pairs)
    {
        TreeDestroy((std.tree*)pairs);
    }

    /// <summary>
    /// Frees a subtree. For each node along the left spine it first erases the right subtree
    /// recursively, then reads the left link, and only then frees the node, since that link cannot
    /// be read from freed memory. Nil nodes are never freed, and the map's size and head links are
    /// not touched.
    /// </summary>
    public static unsafe void MapErase(std.map* map, std.tree_value._Node* _Rootnode)
    {
        std.tree_value._Node* node = _Rootnode;
        // A nil root means an empty subtree, so nothing is freed. Recursion only goes right while
        // the left side is a loop, so stack depth follows the right steps on the deepest path.
        if (*(sbyte*)((byte*)_Rootnode + 21) == 0)
        {
            do
            {
                MapErase(map, *(std.tree_value._Node**)((byte*)node + 8));
                node = *(std.tree_value._Node**)node;
                delete(_Rootnode);
                _Rootnode = node;
            }
            while (*(sbyte*)((byte*)node + 21) == 0);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.allocator* AllocatorConstruct(std.allocator* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// The tree bases keep no state of their own, so these constructors return their target
    /// untouched.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.tree_node_base* TreeNodeBaseConstruct(std.tree_node_base* tree, std.less* _Parg, std.allocator* _Al)
    {
        return tree;
    }

    /// <summary>
    /// The value is a plain uint and ushort, so destroying a node or a node pointer, here and in
    /// the three matching methods, has nothing to do.
    /// </summary>
    public static unsafe void NodeDestroy(std.node_allocator* allocator, std.tree_value._Node* _Ptr)
    {
    }

    public static unsafe void NodePointerDestroy(std.node_pointer_allocator* allocator, std.tree_value._Node** _Ptr)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.tree_pointer_base* TreePointerBaseConstruct(std.tree_pointer_base* tree, std.less* _Parg, std.allocator* _Al)
    {
        return tree;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.tree_value* TreeValueConstruct(std.tree_value* tree, std.less* _Parg, std.allocator* _Al)
    {
        return tree;
    }

    /// <summary>
    /// A null target is skipped, so the copy happens only into real storage.
    /// </summary>
    public static unsafe void NodePointerConstruct(std.node_pointer_allocator* allocator, std.tree_value._Node** _Ptr, std.tree_value._Node** _Val)
    {
        if (_Ptr != null)
            *_Ptr = *_Val;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.tree_traits* TreeTraitsConstruct(std.tree_traits* traits, std.less _Parg)
    {
        return traits;
    }

    public static unsafe void DestroyNode(std.tree_value._Node* _Ptr)
    {
    }

    public static unsafe void DestroyNodePointer(std.tree_value._Node** _Ptr)
    {
    }

    /// <summary>
    /// Swapping a char with itself leaves it unchanged, since the temporary holds the original.
    /// </summary>
    public static unsafe void CharSwap(sbyte* _Left, sbyte* _Right)
    {
        sbyte temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.node_pointer_allocator* NodePointerAllocatorConstruct(std.node_pointer_allocator* allocator, std.allocator* __unnamed000)
    {
        return allocator;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.node_allocator* NodeAllocatorConstruct(std.node_allocator* allocator, std.allocator* __unnamed000)
    {
        return allocator;
    }

    /// <summary>
    /// Same as NodePointerConstruct, without the allocator.
    /// </summary>
    public static unsafe void ConstructNodePointer(std.tree_value._Node** _Ptr, std.tree_value._Node** _Val)
    {
        if (_Ptr != null)
            *_Ptr = *_Val;
    }

    /// <summary>
    /// Clamps to 0..255 without rounding: -3 gives 0, 300 gives 255, and 12.5 stays 12.5. NaN fails
    /// both comparisons and is returned as it is.
    /// </summary>
    public static float ClampColorComponent(float fValue)
    {
        if (fValue < 0f)
            fValue = 0f;
        else if (fValue > 255f)
            fValue = 255f;
        return fValue;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe GLInternalColor* ColorConstruct(GLInternalColor* color)
    {
        color->r = 0f;
        color->g = 0f;
        color->b = 0f;
        color->a = 0f;
        return color;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe GLInternalColor* ColorConstruct(GLInternalColor* color, float Red, float Green, float Blue, float Alpha)
    {
        color->r = Red;
        color->g = Green;
        color->b = Blue;
        color->a = Alpha;
        return color;
    }

    /// <summary>
    /// Copies the three components from the managed GLVector; nothing else is read.
    /// </summary>
    public static unsafe void VectorFromGLVector(GLInternalVector* vector, ref GLVector rFrom)
    {
        vector->x = rFrom.x;
        vector->y = rFrom.y;
        vector->z = rFrom.z;
    }

    /// <summary>
    /// The first intersection counts as present only when both of its half sizes, halfX1 and
    /// halfZ1, are non-zero. A genuine value of 0 reads as absent.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool PrimitiveInfoFirstValid(GLIntersectedPrimitiveInfo* info)
    {
        return info->halfX1 != 0f && info->halfZ1 != 0f;
    }

    /// <summary>
    /// The same rule applies to the second intersection, halfX2 and halfZ2.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool PrimitiveInfoSecondValid(GLIntersectedPrimitiveInfo* info)
    {
        return info->halfX2 != 0f && info->halfZ2 != 0f;
    }

    /// <summary>
    /// Adds in place and returns the target; adding a vector to itself doubles it, since each field
    /// is read before it is written.
    /// </summary>
    public static unsafe GLInternalVector* VectorAdd(GLInternalVector* vector, GLInternalVector* rWith)
    {
        vector->x = rWith->x + vector->x;
        vector->y = rWith->y + vector->y;
        vector->z = rWith->z + vector->z;
        return vector;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe GLJitterOffsetManager* JitterOffsetManagerConstruct(GLJitterOffsetManager* manager)
    {
        return manager;
    }

    /// <summary>
    /// Element count is width times height.
    /// </summary>
    public static unsafe int MatrixElementCount(GLMatrix* matrix)
    {
        // Before any resize the count is 0, since MatrixInitialize sets both sizes to 0; a 4x3
        // matrix gives 12.
        return matrix->height * matrix->width;
    }

    /// <summary>
    /// This sets the data to null and the size to 0x0. The owner field is set to 1 here.
    /// </summary>
    public static unsafe void MatrixInitialize(GLMatrix* matrix)
    {
        // This must run before MatrixSetData, MatrixResize or MatrixFree, because each of them
        // frees data and would otherwise free whatever the raw memory happened to hold.
        matrix->data = null;
        matrix->width = 0;
        matrix->height = 0;
        matrix->owner = 1;
    }

    /// <summary>
    /// Takes ownership of pNewData after freeing the old block; free ignores null, so a freshly
    /// initialised matrix is fine. Width and height stay as they were, so the new block must hold
    /// width*height floats, and it must not be the block already held, because that block is freed
    /// first.
    /// </summary>
    public static unsafe void MatrixSetData(GLMatrix* matrix, float* pNewData)
    {
        delete(matrix->data);
        matrix->data = pNewData;
    }

    /// <summary>
    /// Leaves owner unchanged; a second call finds data null and only rewrites the zero sizes.
    /// </summary>
    public static unsafe void MatrixFree(GLMatrix* matrix)
    {
        if (matrix->data != null)
        {
            delete(matrix->data);
            matrix->data = null;
        }
        matrix->width = 0;
        matrix->height = 0;
    }

    /// <summary>
    /// Goes through MatrixResize, so even an unchanged width clears the contents; the same holds
    /// for MatrixSetHeight.
    /// </summary>
    public static unsafe void MatrixSetWidth(GLMatrix* matrix, int nNewWidth)
    {
        MatrixResize(matrix, nNewWidth, matrix->height);
    }

    public static unsafe void MatrixSetHeight(GLMatrix* matrix, int nNewHeight)
    {
        MatrixResize(matrix, matrix->width, nNewHeight);
    }

    /// <summary>
    /// Storage is reallocated only when a dimension changes. Either way the contents are then reset
    /// to zero by MatrixFill, so a resize never keeps old values. The byte size is width*height*4, so a 4x4
    /// matrix takes 64 bytes.
    /// </summary>
    public static unsafe void MatrixResize(GLMatrix* matrix, int nNewWidth, int nNewHeight)
    {
        // Each dimension is compared separately, so going from 3x4 to 4x3 still reallocates, even
        // though both sizes need 48 bytes.
        if (nNewWidth != matrix->width || nNewHeight != matrix->height)
        {
            if (matrix->data != null)
            {
                delete(matrix->data);
                matrix->data = null;
            }
            matrix->height = nNewHeight;
            matrix->width = nNewWidth;
            // The shift binds after the multiplication, giving (w*h)<<2, which is four bytes per
            // float.
            matrix->data = (float*)new_array((uint)(nNewWidth * nNewHeight << 2));
        }
        MatrixFill(matrix, 0f);
    }

    /// <summary>
    /// Keeps the size and the storage; only the values change.
    /// </summary>
    public static unsafe void MatrixClear(GLMatrix* matrix)
    {
        MatrixFill(matrix, 0f);
    }

    /// <summary>
    /// The gray level comes from the Euclidean norm of the three channels, scaled by a constant and
    /// by 255, then truncated and masked to the low byte. For example, (3,4,0) has norm 5, and
    /// 5*0.0022641197*255 is about 2.89, stored as 2. The same level goes to all three outputs.
    /// </summary>
    public static unsafe void ToGrayscale(byte nRed, byte nGreen, byte nBlue, byte* nGSRed, byte* nGSGreen, byte* nGSBlue)
    {
        byte gray = (byte)((uint)((float)System.Math.Sqrt(nBlue * nBlue + nGreen * nGreen + nRed * nRed) * 0.0022641197f * 255f) & 255u);
        *nGSRed = gray;
        *nGSGreen = gray;
        *nGSBlue = gray;
    }

    /// <summary>
    /// Rotates about the z axis by fAngle radians, from +x toward +y, leaving z alone; x goes
    /// through a temporary because y needs the old x. For example, (1,0,z) rotated by π/2 becomes
    /// about (0,1,z).
    /// </summary>
    public static unsafe void VectorRotateZ(GLInternalVector* vector, float fAngle)
    {
        float cos = (float)System.Math.Cos(fAngle);
        float sin = (float)System.Math.Sin(fAngle);
        float x = vector->x * cos - vector->y * sin;
        vector->y = vector->y * cos + vector->x * sin;
        vector->x = x;
    }

    /// <summary>
    /// Writes the rotation of v into vector and copies z across; vector must differ from v, or the
    /// new x would be read when y is computed.
    /// </summary>
    public static unsafe void VectorRotateZ(GLInternalVector* vector, GLInternalVector* v, float fAngle)
    {
        float cos = (float)System.Math.Cos(fAngle);
        float sin = (float)System.Math.Sin(fAngle);
        vector->x = v->x * cos - v->y * sin;
        vector->y = v->y * cos + v->x * sin;
        vector->z = v->z;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe GLPlane* PlaneConstruct(GLPlane* plane)
    {
        return plane;
    }

    /// <summary>
    /// Builds ax+by+cz+d=0 with the normal as (a,b,c) and d = -(normal·point), so the point lies on
    /// the plane. Normal (0,1,0) with point (5,2,7) gives d = -2, the plane y = 2. The normal is
    /// not normalised, so d scales with its length.
    /// </summary>
    public static unsafe void PlaneSet(GLPlane* plane, GLInternalVector* vecNormal, GLInternalVector* vecPoint)
    {
        plane->a = vecNormal->x;
        plane->b = vecNormal->y;
        float normalZ = vecNormal->z;
        plane->c = normalZ;
        plane->d = -(vecPoint->z * normalZ + vecPoint->y * plane->b + vecPoint->x * plane->a);
    }

    /// <summary>
    /// Scales in place and returns the target; a factor of -1 flips the direction.
    /// </summary>
    public static unsafe GLInternalVector* VectorScale(GLInternalVector* vector, float fMul)
    {
        vector->x = vector->x * fMul;
        vector->y = vector->y * fMul;
        vector->z = vector->z * fMul;
        return vector;
    }

    /// <summary>
    /// Only stores the angles; SphereSegmentRenderSlices reads them later.
    /// </summary>
    public static unsafe void SphereSegmentSetSliceRange(GLSphereSegment* segment, float fStart, float fEnd)
    {
        segment->sliceStart = fStart;
        segment->sliceEnd = fEnd;
    }

    public static unsafe void SphereSegmentSetStackRange(GLSphereSegment* segment, float fStart, float fEnd)
    {
        segment->stackStart = fStart;
        segment->stackEnd = fEnd;
    }

    /// <summary>
    /// Steps from sliceStart by fIncrementAngle and always ends with a last slice, possibly
    /// shorter, up to sliceEnd. With a range of 0 to 1 and a step of 0.3 it draws 0 to 0.3, 0.3 to
    /// 0.6, 0.6 to 0.9, and then 0.9 to 1.0.
    /// </summary>
    public static unsafe void SphereSegmentRenderSlices(GLSphereSegment* segment, float fIncrementAngle)
    {
        float start = segment->sliceStart;
        float end = start + fIncrementAngle;
        // If the first step already reaches sliceEnd, the loop is skipped and one slice covers the
        // whole range. The step must be greater than zero, or the loop would never end.
        if (end < segment->sliceEnd)
        {
            do
            {
                SphereSegmentSlice(segment, fIncrementAngle, start, end);
                start = end;
                end = end + fIncrementAngle;
            }
            while (end < segment->sliceEnd);
        }
        SphereSegmentSlice(segment, fIncrementAngle, start, segment->sliceEnd);
    }

    public static unsafe void VectorClear(GLInternalVector* vector)
    {
        vector->x = 0f;
        vector->y = 0f;
        vector->z = 0f;
    }

    /// <summary>
    /// Rescales to length fUnitLength, so (3,4,0) with 10 becomes (6,8,0); a zero vector stays
    /// zero.
    /// </summary>
    public static unsafe void VectorNormalize(GLInternalVector* vector, float fUnitLength)
    {
        float z = vector->z;
        float y = vector->y;
        float x = vector->x;
        float length = (float)System.Math.Sqrt(x * x + y * y + z * z);
        if (length != 0f)
        {
            float inverse = 1f / length;
            vector->x = vector->x * fUnitLength * inverse;
            vector->y = fUnitLength * vector->y * inverse;
            vector->z = fUnitLength * vector->z * inverse;
        }
    }

    /// <summary>
    /// arrValues must hold four floats, which are written in the order a, b, c, d.
    /// </summary>
    public static unsafe void PlaneGetValues(GLPlane* plane, float* arrValues)
    {
        *arrValues = plane->a;
        *(arrValues + 1) = plane->b;
        *(arrValues + 2) = plane->c;
        *(arrValues + 3) = plane->d;
    }

    /// <summary>
    /// The array starts out empty, with no buffers, a count and capacity of zero, and mode 4
    /// (GL_TRIANGLES). The vertex, normal and texture-coordinate buffers are allocated elsewhere
    /// before any append.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe GLVertexArray* VertexArrayConstruct(GLVertexArray* array)
    {
        array->vertices = null;
        array->normals = null;
        array->texcoords = null;
        array->mode = GL_TRIANGLES;
        array->count = 0;
        array->capacity = 0;
        return array;
    }

    /// <summary>
    /// Each freed buffer is set to null, so a second call frees nothing twice. Count and capacity
    /// keep their values, so no append may follow until the buffers are allocated again.
    /// </summary>
    public static unsafe void VertexArrayFree(GLVertexArray* array)
    {
        if (array->vertices != null)
        {
            delete_array(array->vertices);
            array->vertices = null;
        }
        if (array->normals != null)
        {
            delete_array(array->normals);
            array->normals = null;
        }
        if (array->texcoords != null)
        {
            delete_array(array->texcoords);
            array->texcoords = null;
        }
    }

    /// <summary>
    /// Hands out the start of the buffers for nVertices to be written directly, replacing mode and
    /// count without drawing, so anything still pending is dropped. The caller fills the buffers
    /// and then draws with VertexArrayRender or VertexArrayFlush.
    /// </summary>
    public static unsafe void VertexArrayLock(GLVertexArray* array, uint mode, int nVertices, GLInternalVector** pV, GLInternalVector** pN)
    {
        array->mode = mode;
        array->count = nVertices;
        *pV = array->vertices;
        *pN = array->normals;
    }

    /// <summary>
    /// Vertex-only form; it pairs with the vertex-only draws, since VertexArrayRender also sets the
    /// normal and texture-coordinate pointers.
    /// </summary>
    public static unsafe void VertexArrayLock(GLVertexArray* array, uint mode, int nVertices, GLInternalVector** pV)
    {
        array->mode = mode;
        array->count = nVertices;
        *pV = array->vertices;
    }

    /// <summary>
    /// Reserves nVertices slots at the end of the pending batch and returns pointers to them. A new
    /// mode first draws what is pending under the old mode; with the same mode the batch is drawn
    /// only when it would overflow capacity. For example, with capacity 300, 298 pending and 4
    /// more, 302 exceeds 300, so the 298 are drawn, count falls to 0, the new slots start at index
    /// 0, and count ends at 4.
    /// </summary>
    public static unsafe void VertexArrayAppend(GLVertexArray* array, uint mode, int nVertices, GLInternalVector** pV, GLInternalVector** pN)
    {
        int* count = &array->count;
        if (mode != array->mode)
        {
            // After either draw, count is 0, and the pointers below are taken afterwards. The
            // caller must fill them before the next call that may draw, because drawing reads the
            // buffers at that moment. nVertices must not exceed capacity.
            if (*count > 0)
                VertexArrayRender(array);
            array->mode = mode;
        }
        else if (*count + nVertices > array->capacity)
        {
            VertexArrayRender(array);
        }
        *pV = array->vertices + *count;
        *pN = array->normals + *count;
        *count = *count + nVertices;
    }

    /// <summary>
    /// Same flow as the normal form, handing out texture-coordinate slots in place of normals.
    /// </summary>
    public static unsafe void VertexArrayAppend(GLVertexArray* array, uint mode, int nVertices, GLInternalVector** pV, GLInternal2DVector** pT)
    {
        int* count = &array->count;
        if (mode != array->mode)
        {
            if (*count > 0)
                VertexArrayRender(array);
            array->mode = mode;
        }
        else if (*count + nVertices > array->capacity)
        {
            VertexArrayRender(array);
        }
        *pV = array->vertices + *count;
        *pT = array->texcoords + *count;
        *count = *count + nVertices;
    }

    /// <summary>
    /// Same flow, with vertex, normal and texture-coordinate slots that all advance by the same
    /// index.
    /// </summary>
    public static unsafe void VertexArrayAppend(GLVertexArray* array, uint mode, int nVertices, GLInternalVector** pV, GLInternalVector** pN, GLInternal2DVector** pT)
    {
        int* count = &array->count;
        if (mode != array->mode)
        {
            if (*count > 0)
                VertexArrayRender(array);
            array->mode = mode;
        }
        else if (*count + nVertices > array->capacity)
        {
            VertexArrayRender(array);
        }
        *pV = array->vertices + *count;
        *pN = array->normals + *count;
        *pT = array->texcoords + *count;
        *count = *count + nVertices;
    }

    /// <summary>
    /// Vertex-only form of the same flow.
    /// </summary>
    public static unsafe void VertexArrayAppend(GLVertexArray* array, uint mode, int nVertices, GLInternalVector** pV)
    {
        int* count = &array->count;
        if (mode != array->mode)
        {
            if (*count > 0)
                VertexArrayRender(array);
            array->mode = mode;
        }
        else if (*count + nVertices > array->capacity)
        {
            VertexArrayRender(array);
        }
        *pV = array->vertices + *count;
        *count = *count + nVertices;
    }

    public static unsafe void VertexArrayFlush(GLVertexArray* array)
    {
        // Drawing only happens when vertices are pending, so an empty batch issues no GL calls.
        // All three pointers are set, so the client arrays that are enabled read
        // from these buffers.
        if (array->count > 0)
        {
            glVertexPointer(3, GL_FLOAT, 0, array->vertices);
            glNormalPointer(GL_FLOAT, 0, array->normals);
            glTexCoordPointer(2, GL_FLOAT, 0, array->texcoords);
            // The count is in vertices, not primitives: 8 pending quad vertices draw 2 quads.
            glDrawArrays(array->mode, 0, array->count);
            array->count = 0;
        }
    }

    /// <summary>
    /// Same as VertexArrayFlush without the empty check, so a zero count still sets the pointers
    /// and issues a glDrawArrays of nothing.
    /// </summary>
    public static unsafe void VertexArrayRender(GLVertexArray* array)
    {
        glVertexPointer(3, GL_FLOAT, 0, array->vertices);
        glNormalPointer(GL_FLOAT, 0, array->normals);
        glTexCoordPointer(2, GL_FLOAT, 0, array->texcoords);
        glDrawArrays(array->mode, 0, array->count);
        array->count = 0;
    }

    /// <summary>
    /// Sets only the vertex pointer and keeps count, so calling it twice draws the same batch
    /// twice; any other enabled client array is read from the pointer last set for it.
    /// </summary>
    public static unsafe void VertexArrayRenderVertices(GLVertexArray* array)
    {
        glVertexPointer(3, GL_FLOAT, 0, array->vertices);
        glDrawArrays(array->mode, 0, array->count);
    }

    /// <summary>
    /// Vertex-only draw that then empties the batch.
    /// </summary>
    public static unsafe void VertexArrayFlushVertices(GLVertexArray* array)
    {
        glVertexPointer(3, GL_FLOAT, 0, array->vertices);
        glDrawArrays(array->mode, 0, array->count);
        array->count = 0;
    }

    /// <summary>
    /// Appends, as quads with their normals, the side of an upright elliptic frustum standing in
    /// vCenter with vDimensions: the bottom ring has fBottomScale and the top ring fTopScale times
    /// the radii (half of x and z), so a scale of 0 is a tip. The rings go round the y axis in steps
    /// of fIncrementAngle.
    /// </summary>
    public static unsafe void VertexArrayAppendFrustum(GLVertexArray* array, ref GLVector vCenter, ref GLVector vDimensions, float fBottomScale, float fTopScale, float fIncrementAngle)
    {
        float yBottom = vCenter.y - vDimensions.y * 0.5f;
        float yTop = vCenter.y + vDimensions.y * 0.5f;
        // slope is the drop in scale from bottom to top, 0 for a cylinder; FrustumVertex uses it
        // as the y part of every side normal.
        float slope = fBottomScale - fTopScale;
        // The step count is 2π/fIncrementAngle rounded; a step of π/8 gives 16 quads whose last
        // edge lands on 2π, closing the ring.
        int nSteps = (int)System.Math.Round(2.0 * System.Math.PI / fIncrementAngle);
        for (int i = 0; i < nSteps; i++)
        {
            GLInternalVector* pV;
            GLInternalVector* pN;
            // Each quad takes 4 slots, and the normals written through pN match the vertices in pV
            // index by index.
            VertexArrayAppend(array, GL_QUADS, 4, &pV, &pN);
            // Bottom, top, top, bottom: counter-clockwise seen from outside.
            FrustumVertex(pV, pN, ref vCenter, ref vDimensions, i * fIncrementAngle, fBottomScale, yBottom, slope);
            FrustumVertex(pV + 1, pN + 1, ref vCenter, ref vDimensions, i * fIncrementAngle, fTopScale, yTop, slope);
            FrustumVertex(pV + 2, pN + 2, ref vCenter, ref vDimensions, (i + 1) * fIncrementAngle, fTopScale, yTop, slope);
            FrustumVertex(pV + 3, pN + 3, ref vCenter, ref vDimensions, (i + 1) * fIncrementAngle, fBottomScale, yBottom, slope);
        }
    }

    /// <summary>
    /// Places a ring point at fAngle on the ellipse scaled by fScale, with the outward normal
    /// (h·rz·cos, slope·rx·rz, h·rx·sin). That normal is the cross product of the two surface
    /// tangents with the scale divided out, so a tip of scale 0 still gets a usable normal.
    /// Dimensions (2,2,2) with equal scales give (2cos,0,2sin), which normalises to (cos,0,sin);
    /// dimensions (2,1,2) with scales 1 and 0 give (cos,1,sin), tilted 45° up.
    /// </summary>
    static unsafe void FrustumVertex(GLInternalVector* pV, GLInternalVector* pN, ref GLVector vCenter, ref GLVector vDimensions, float fAngle, float fScale, float y, float fSlope)
    {
        float rx = vDimensions.x * 0.5f;
        float rz = vDimensions.z * 0.5f;
        float cos = (float)System.Math.Cos(fAngle);
        float sin = (float)System.Math.Sin(fAngle);
        VectorSet(pV, vCenter.x + fScale * rx * cos, y, vCenter.z + fScale * rz * sin);
        VectorSet(pN, vDimensions.y * rz * cos, fSlope * rx * rz, vDimensions.y * rx * sin);
        VectorNormalize(pN);
    }

    /// <summary>
    /// Appends, as quads (triangles from the centre), the elliptic disc at height y of the frustum
    /// above, facing up (+y) or down.
    /// </summary>
    public static unsafe void VertexArrayAppendDisc(GLVertexArray* array, ref GLVector vCenter, ref GLVector vDimensions, float y, bool bUp, float fIncrementAngle)
    {
        float rx = vDimensions.x * 0.5f;
        float rz = vDimensions.z * 0.5f;
        // Uses the same step count as the frustum, so a disc and a side built with the same step
        // meet edge to edge at a ring of scale 1.
        int nSteps = (int)System.Math.Round(2.0 * System.Math.PI / fIncrementAngle);
        for (int i = 0; i < nSteps; i++)
        {
            GLInternalVector* pV;
            GLInternalVector* pN;
            VertexArrayAppend(array, GL_QUADS, 4, &pV, &pN);
            // For bUp the rim points go from angle i+1 back to i, which is counter-clockwise seen
            // from +y; a downward disc takes the opposite order, so it is counter-clockwise seen
            // from -y. The centre is repeated as the fourth corner.
            float a1 = (bUp ? i + 1 : i) * fIncrementAngle;
            float a2 = (bUp ? i : i + 1) * fIncrementAngle;
            VectorSet(pV, vCenter.x, y, vCenter.z);
            VectorSet(pV + 1, vCenter.x + rx * (float)System.Math.Cos(a1), y, vCenter.z + rz * (float)System.Math.Sin(a1));
            VectorSet(pV + 2, vCenter.x + rx * (float)System.Math.Cos(a2), y, vCenter.z + rz * (float)System.Math.Sin(a2));
            VectorSet(pV + 3, vCenter.x, y, vCenter.z);
            // All four corners share the flat normal, +y or -y.
            for (int j = 0; j < 4; j++)
                VectorSet(pN + j, 0f, bUp ? 1f : -1f, 0f);
        }
    }

    /// <summary>
    /// Prepares the array for a cone's surface under a texture face: what it holds is drawn, and
    /// texture coordinates no longer come from it (the texture generation planes make them).
    /// </summary>
    public static unsafe void SetupConeArray(GLVertexArray* array)
    {
        VertexArrayFlush(array);
        // Flushing first draws the queued vertices while texture coordinates still come from the
        // array; disabling first would change how those already-queued vertices get their
        // coordinates. The array stays disabled after return.
        glDisableClientState(GL_TEXTURE_COORD_ARRAY);
    }

    /// <summary>
    /// Prepares the array for a cone's base: the surface it holds is drawn first, so the base's
    /// texture face applies to the base only.
    /// </summary>
    public static unsafe void SetupBaseArray(GLVertexArray* array)
    {
        VertexArrayFlush(array);
    }
    /// <summary>
    /// Copies nothing: the target is returned unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.co* ObjectCopyConstruct(std.co* target, std.co* __unnamed000)
    {
        return target;
    }
}
