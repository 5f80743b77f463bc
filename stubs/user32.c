/*
 * Stand-in for the two Windows API calls (user32.dll) that Twitteroo makes,
 * for Mono on Linux. The build compiles it beside Twitteroo.exe as
 * libuser32.so and libUser32.so, where Mono looks for user32.dll/User32.dll.
 * Each call acts on the form whose handle it is given, through Mono's
 * embedding API: Control.FromHandle(hWnd), then Visible or SetBounds.
 */
#include <mono/jit/jit.h>
#include <mono/metadata/appdomain.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/class.h>
#include <mono/metadata/image.h>
#include <mono/metadata/object.h>

#define SW_HIDE 0

static MonoClass *control_class(void)
{
    MonoImage *image = mono_image_loaded("System.Windows.Forms");

    return image ? mono_class_from_name(image, "System.Windows.Forms", "Control") : NULL;
}

/* Control.FromHandle(hWnd), or NULL when no control has that handle. */
static MonoObject *control_from_handle(MonoClass *klass, void *hWnd)
{
    void *args[1] = { &hWnd };

    return mono_runtime_invoke(mono_class_get_method_from_name(klass, "FromHandle", 1), NULL, args, NULL);
}

int ShowWindow(void *hWnd, short cmdShow)
{
    MonoClass *klass = control_class();
    MonoObject *control = klass ? control_from_handle(klass, hWnd) : NULL;
    MonoBoolean visible = cmdShow != SW_HIDE;
    void *args[1] = { &visible };

    if (control == NULL)
        return 0;
    mono_runtime_invoke(mono_class_get_method_from_name(klass, "set_Visible", 1), control, args, NULL);
    return 1;
}

int SetWindowPos(void *hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, unsigned int flags)
{
    MonoClass *klass = control_class();
    MonoObject *control = klass ? control_from_handle(klass, hWnd) : NULL;
    void *args[4] = { &x, &y, &cx, &cy };

    if (control == NULL)
        return 0;
    mono_runtime_invoke(mono_class_get_method_from_name(klass, "SetBounds", 4), control, args, NULL);
    return 1;
}
