/* Stand-in for kernel32's LoadLibraryEx, GetProcAddress and FreeLibrary, which Linux lacks, over
 * dlopen, dlsym and dlclose. A library named "X.dll" that dlopen cannot find is looked for as
 * "libX.so" in the same folder, as Mono does for DllImport. */
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>

void *LoadLibraryEx(const char *fileName, void *reservedFile, unsigned int flags)
{
	void *module = dlopen(fileName, RTLD_NOW);
	size_t length = strlen(fileName);
	if (module == NULL && length > 4 && strcmp(fileName + length - 4, ".dll") == 0) {
		char path[4096];
		const char *slash = strrchr(fileName, '/');
		int folder = slash ? (int)(slash - fileName + 1) : 0;
		snprintf(path, sizeof path, "%.*slib%.*s.so", folder, fileName, (int)(length - 4 - folder), fileName + folder);
		module = dlopen(path, RTLD_NOW);
	}
	return module;
}

void *GetProcAddress(void *module, const char *procName)
{
	return dlsym(module, procName);
}

int FreeLibrary(void *module)
{
	return dlclose(module) == 0;
}
