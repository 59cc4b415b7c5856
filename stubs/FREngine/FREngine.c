/* Plain stand-in for the OCR engine's native library: the three entry points that NativeEngineHost
 * binds. InitializeEngine creates the managed stand-in engine (FREngine.Engine, FREngine.cs) through
 * Mono's embedding API, which the mono executable exports, and hands it out as an IUnknown pointer. */
#include <stddef.h>

typedef void *ptr;
extern ptr mono_domain_get(void);
extern ptr mono_thread_attach(ptr domain);
extern ptr mono_image_loaded(const char *name);
extern ptr mono_get_corlib(void);
extern ptr mono_class_from_name(ptr image, const char *space, const char *name);
extern ptr mono_class_get_method_from_name(ptr klass, const char *name, int param_count);
extern ptr mono_object_new(ptr domain, ptr klass);
extern void mono_runtime_object_init(ptr object);
extern ptr mono_runtime_invoke(ptr method, ptr object, void **params, ptr *exception);
extern void *mono_object_unbox(ptr object);

#define E_FAIL ((int)0x80004005)

static int started;

int InitializeEngine(void **engine)
{
	ptr domain = mono_domain_get(), image = mono_image_loaded("FREngine"), exception = NULL;
	*engine = NULL;
	if (domain == NULL || image == NULL)
		return E_FAIL;
	mono_thread_attach(domain);
	ptr klass = mono_class_from_name(image, "FREngine", "Engine");
	ptr marshal = mono_class_from_name(mono_get_corlib(), "System.Runtime.InteropServices", "Marshal");
	ptr method = mono_class_get_method_from_name(marshal, "GetIUnknownForObject", 1);
	if (klass == NULL || method == NULL)
		return E_FAIL;
	ptr object = mono_object_new(domain, klass);
	mono_runtime_object_init(object);
	void *args[] = { object };
	ptr unknown = mono_runtime_invoke(method, NULL, args, &exception);
	if (exception != NULL || unknown == NULL)
		return E_FAIL;
	*engine = *(void **)mono_object_unbox(unknown);
	started = 1;
	return 0;
}

int DeinitializeEngine(void)
{
	started = 0;
	return 0;
}

/* 0 (S_OK) when the library may be unloaded, 1 (S_FALSE) while the engine runs. */
int DllCanUnloadNow(void)
{
	return started ? 1 : 0;
}
