/* Working replacement for IM_PureBackGround: writes the source image into the target with its
 * background made pure white. Both images are width x height pixels of 3 bytes (BGR) in rows of
 * `stride` bytes. The background tone is the most common brightness of the source; a pixel that is
 * at most option1 below it (or brighter) becomes white, and every other pixel, such as dark text,
 * is copied as it is. The other options are accepted and not used. Returns 0, or -1 for bad input. */
#include <string.h>

int IM_PureBackGround(const unsigned char *source, unsigned char *target, int width, int height, int stride,
	int option1, int option2, int option3, int option4, int option5, int option6)
{
	int histogram[256] = { 0 }, background = 0;
	if (source == NULL || target == NULL || width <= 0 || height <= 0 || stride < width * 3)
		return -1;
	for (int y = 0; y < height; y++)
		for (int x = 0; x < width; x++) {
			const unsigned char *p = source + y * stride + x * 3;
			histogram[(p[0] * 114 + p[1] * 587 + p[2] * 299) / 1000]++;
		}
	for (int level = 1; level < 256; level++)
		if (histogram[level] > histogram[background])
			background = level;
	for (int y = 0; y < height; y++)
		for (int x = 0; x < width; x++) {
			const unsigned char *p = source + y * stride + x * 3;
			unsigned char *q = target + y * stride + x * 3;
			if ((p[0] * 114 + p[1] * 587 + p[2] * 299) / 1000 >= background - option1)
				memset(q, 255, 3);
			else
				memcpy(q, p, 3);
		}
	return 0;
}
