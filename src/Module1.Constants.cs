/// <summary>
/// The OpenGL constants that the library passes to the functions declared in Module1.
/// </summary>
internal partial class Module1
{
    public const uint GL_FALSE = 0;
    public const uint GL_TRUE = 1;
    public const uint GL_POINTS = 0x0000;
    public const uint GL_LINES = 0x0001;
    public const uint GL_LINE_STRIP = 0x0003;
    public const uint GL_TRIANGLES = 0x0004;
    public const uint GL_TRIANGLE_FAN = 0x0006;
    public const uint GL_QUADS = 0x0007;
    public const uint GL_ACCUM = 0x0100;
    public const uint GL_RETURN = 0x0102;
    public const uint GL_DEPTH_BUFFER_BIT = 0x00000100;
    public const uint GL_ACCUM_BUFFER_BIT = 0x00000200;
    public const uint GL_COLOR_BUFFER_BIT = 0x00004000;
    public const uint GL_LEQUAL = 0x0203;
    public const uint GL_SRC_ALPHA = 0x0302;
    public const uint GL_ONE_MINUS_SRC_ALPHA = 0x0303;
    public const uint GL_BACK = 0x0405;
    public const uint GL_CCW = 0x0901;
    public const uint GL_POINT_SMOOTH = 0x0B10;
    public const uint GL_LINE_SMOOTH = 0x0B20;
    public const uint GL_LINE_STIPPLE = 0x0B24;
    public const uint GL_CULL_FACE = 0x0B44;
    public const uint GL_LIGHTING = 0x0B50;
    public const uint GL_LIGHT_MODEL_TWO_SIDE = 0x0B52;
    public const uint GL_COLOR_MATERIAL = 0x0B57;
    public const uint GL_DEPTH_TEST = 0x0B71;
    public const uint GL_VIEWPORT = 0x0BA2;
    public const uint GL_MODELVIEW_MATRIX = 0x0BA6;
    public const uint GL_PROJECTION_MATRIX = 0x0BA7;
    public const uint GL_DITHER = 0x0BD0;
    public const uint GL_BLEND = 0x0BE2;
    public const uint GL_PERSPECTIVE_CORRECTION_HINT = 0x0C50;
    public const uint GL_LINE_SMOOTH_HINT = 0x0C52;
    public const uint GL_TEXTURE_GEN_S = 0x0C60;
    public const uint GL_TEXTURE_GEN_T = 0x0C61;
    public const uint GL_PACK_ALIGNMENT = 0x0D05;
    public const uint GL_MAX_LIGHTS = 0x0D31;
    public const uint GL_MAX_TEXTURE_SIZE = 0x0D33;
    public const uint GL_TEXTURE_2D = 0x0DE1;
    public const uint GL_NICEST = 0x1102;
    public const uint GL_UNSIGNED_BYTE = 0x1401;
    public const uint GL_FLOAT = 0x1406;
    public const uint GL_MODELVIEW = 0x1700;
    public const uint GL_PROJECTION = 0x1701;
    public const uint GL_RGB = 0x1907;
    public const uint GL_POLYGON_OFFSET_LINE = 0x2A02;
    public const uint GL_CLIP_PLANE0 = 0x3000;
    public const uint GL_POLYGON_OFFSET_FILL = 0x8037;
    public const uint GL_VERTEX_ARRAY = 0x8074;
    public const uint GL_NORMAL_ARRAY = 0x8075;
    public const uint GL_TEXTURE_COORD_ARRAY = 0x8078;
}
