/* Plain stand-in for the document cameras: the KHCAPDLL.dll, hgbcap2.dll and EnumDevice.dll functions
 * that NativeCamera calls (MivaVanKernel.dll.config maps all three to this library). It is not a
 * driver. The cameras are simulated and read from the environment at each call:
 *   KHCAP_CAMERAS="0A0595A2:25,95A50B0C:10"  one camera an entry, in index order: its 8 hex digits
 *                                            (vendor then product ID, as CAM_GetDevPID writes them)
 *                                            and its frame rate (25 when left out).
 * Removing an entry unplugs that camera; lowering its rate slows it. A preview thread computes frames
 * of the asked size, 3 bytes a pixel, changing from frame to frame, and hands them to the callback;
 * an entry "CODE:fps:WxH" is a camera that sends W x H frames, whatever size was asked.
 * getbuf and getbuf2 hand out buffers that end at a page that may not be touched, so a copy past their
 * end faults at once.
 * The settings dialogs open no window: each appends "A" or "B" to the file KHCAP_DIALOG_LOG names. */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <unistd.h>

typedef void (*CamCallFunc)(void *ptr, int width, int height);

typedef struct {
	pthread_t thread;
	volatile int running, paused;
	int id, width, height;
	char code[9];
	CamCallFunc callback;
	unsigned char *buffer, *mapping; /* getbuf / getbuf2: the buffer ends where its mapping's last page begins */
	int size;
	long length;
} Slot;

static Slot slots[2];

/* Reads camera `id` from the environment: its code (8 characters) and frame rate; returns its entry. */
static const char *camera(int id, char *code, int *fps)
{
	const char *list = getenv("KHCAP_CAMERAS");
	for (int i = 0; list != NULL && *list != '\0'; i++) {
		const char *end = list + strcspn(list, ",");
		if (i == id && end - list >= 8) {
			if (code != NULL) {
				memcpy(code, list, 8);
				code[8] = '\0';
			}
			if (fps != NULL)
				*fps = list[8] == ':' ? atoi(list + 9) : 25;
			return list;
		}
		list = *end ? end + 1 : end;
	}
	return NULL;
}

int CAMAPI_CameraCount(void)
{
	int count = 0;
	while (camera(count, NULL, NULL))
		count++;
	return count;
}

static void *preview(void *arg)
{
	Slot *slot = arg;
	int size = slot->width * slot->height * 3;
	unsigned char *frame = malloc(size);
	for (unsigned frameNo = 0; slot->running; ) {
		char code[9];
		int fps = 0;
		/* An unplugged camera (or one that another took the place of) sends nothing. */
		if (slot->paused || !camera(slot->id, code, &fps) || strcmp(code, slot->code) != 0 || fps <= 0) {
			usleep(20000);
			continue;
		}
		for (int y = 0; y < slot->height; y++)
			for (int x = 0; x < slot->width; x++) {
				unsigned char *p = frame + (y * slot->width + x) * 3;
				p[0] = x + frameNo, p[1] = y + frameNo, p[2] = frameNo;
			}
		frameNo++;
		slot->callback(frame, slot->width, slot->height);
		usleep(1000000 / fps);
	}
	free(frame);
	return NULL;
}

static int closeSlot(Slot *slot)
{
	if (slot->running) {
		slot->running = 0;
		pthread_join(slot->thread, NULL);
	}
	return 0;
}

static int previewSlot(Slot *slot, Slot *other, int id, int width, int height, CamCallFunc callback)
{
	closeSlot(slot);
	const char *entry = camera(id, slot->code, NULL);
	if (!entry || (other->running && other->id == id) || width <= 0 || height <= 0)
		return 1;
	int w, h;
	if (sscanf(entry, "%*8c:%*d:%dx%d", &w, &h) == 2)
		width = w, height = h;
	slot->id = id, slot->width = width, slot->height = height, slot->callback = callback;
	slot->paused = 0, slot->running = 1;
	if (pthread_create(&slot->thread, NULL, preview, slot) != 0) {
		slot->running = 0;
		return 1;
	}
	return 0;
}

int initdll(void) { return 0; }

int previewDeviceA(int id, int isJpg, int width, int height, CamCallFunc callback)
{
	return previewSlot(&slots[0], &slots[1], id, width, height, callback);
}

int previewDeviceB(int id, int isJpg, int width, int height, CamCallFunc callback)
{
	return previewSlot(&slots[1], &slots[0], id, width, height, callback);
}

int pauseDeviceA(int flag)
{
	slots[0].paused = flag;
	return 0;
}

int CloseDeviceA(void) { return closeSlot(&slots[0]); }

int CloseDeviceB(void) { return closeSlot(&slots[1]); }

static void *buffer(Slot *slot, int size)
{
	long page = sysconf(_SC_PAGESIZE), length = (size + page - 1) / page * page;
	if (size > slot->size) {
		if (slot->mapping != NULL)
			munmap(slot->mapping, slot->length + page);
		slot->mapping = mmap(NULL, length + page, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
		mprotect(slot->mapping + length, page, PROT_NONE);
		slot->buffer = slot->mapping + length - size;
		slot->size = size, slot->length = length;
	}
	return slot->buffer;
}

void *getbuf(int size) { return buffer(&slots[0], size); }

void *getbuf2(int size) { return buffer(&slots[1], size); }

static int dialog(const char *which)
{
	const char *path = getenv("KHCAP_DIALOG_LOG");
	FILE *log = path ? fopen(path, "a") : NULL;
	if (log != NULL) {
		fputs(which, log);
		fclose(log);
	}
	return 0;
}

int CAM_showDLGA(void) { return dialog("A"); }

int CAM_showDLGB(void) { return dialog("B"); }

/* Writes the camera's 8 hex digits into path, which holds 8 bytes (no terminator). */
int CAM_GetDevPID(int id, char *path)
{
	char code[9];
	if (!camera(id, code, NULL))
		return 1;
	memcpy(path, code, 8);
	return 0;
}

void CAMAPI_CameraName(int nCamID, char *DeviceName, int nBufferSize)
{
	char code[9];
	if (camera(nCamID, code, NULL))
		snprintf(DeviceName, nBufferSize, "Document Camera %d (%s)", nCamID, code);
}

/* Turns a 3-byte-a-pixel width x height frame into bufo: as it is, or clockwise by 90, 180 or 270
 * degrees (a turn by 90 or 270 gives a height x width frame). */
static void turn(const unsigned char *in, int width, int height, unsigned char *out, int quarter)
{
	for (int y = 0; y < height; y++)
		for (int x = 0; x < width; x++) {
			int to = quarter == 0 ? y * width + x
				: quarter == 1 ? x * height + (height - 1 - y)
				: quarter == 2 ? (height - 1 - y) * width + (width - 1 - x)
				: (width - 1 - x) * height + y;
			memcpy(out + to * 3, in + (y * width + x) * 3, 3);
		}
}

void rora0(void *ptr, int width, int height, void *bufo) { memcpy(bufo, ptr, (size_t)width * height * 3); }

void rora90(void *ptr, int width, int height, void *bufo) { turn(ptr, width, height, bufo, 1); }

void rora180(void *ptr, int width, int height, void *bufo) { turn(ptr, width, height, bufo, 2); }

void rora270(void *ptr, int width, int height, void *bufo) { turn(ptr, width, height, bufo, 3); }

/* EnumDevice.dll's first export: the names of the capture devices of the given type (0: video;
 * the simulated cameras have no audio devices), at most nListLen of them, and their count. */
int EnumDevice(int type, const char **deviceList, int nListLen, int *iNumCapDevices)
{
	static char names[16][64];
	int count = type == 0 ? CAMAPI_CameraCount() : 0;
	for (int i = 0; i < count && i < nListLen && i < 16; i++) {
		CAMAPI_CameraName(i, names[i], sizeof names[i]);
		deviceList[i] = names[i];
	}
	*iNumCapDevices = count;
	return 0;
}
