// Working replacement for the native barcode reader: the mt* functions that BarcodeReader calls.
// An instance keeps the settings it is given; a scan reads the kinds that are switched on, one code
// or all as MultipleRead says, handing the decoding on to zxing-cpp (Debian's libzxing-dev), and
// keeps each code's text, type name and corners for the getters.
#define ZX_USE_UTF8
#include <ZXing/ReadBarcode.h>
#include <algorithm>
#include <string>
#include <vector>

using namespace ZXing;

namespace {
struct Code {
	std::string text, type;
	int left, top, right, bottom;
};

struct Reader {
	// Kinds, on by default, and MultipleRead, off.
	int ReadCode39 = 1, ReadEAN13 = 1, ReadEAN8 = 1, ReadUPCA = 1, ReadUPCE = 1, ReadCode128 = 1,
		ReadCode25 = 1, ReadCode25ni = 1, ReadCodabar = 1, ReadCode93 = 1, ReadPDF417 = 1,
		ReadMicroPDF417 = 0, ReadDataMatrix = 1, ReadQRCode = 1, ReadDatabar = 1, MultipleRead = 0;
	// Kept, not used by the decoding.
	int ShowCheckDigit = 0, ReadShortCode128 = 0, Code39NeedStartStop = 1, ReadPatchCodes = 0,
		UseOverSampling = 0, ConvertUPCEToEAN13 = 0, Photometric = 0, AllowDuplicateValues = 0,
		Despeckle = 0, ExtendedCode39 = 0, ErrorCorrection = 1, ReadNumeric = 0, MedianFilter = 0,
		PdfImageOnly = 0, Code25Checksum = 0;
	short BitmapResolution = 0, MinOccurrence = 2, NoiseReduction = 0, PageNo = 0, QuietZoneSize = 0,
		MinSeparation = 0, ColorThreshold = 0, SkewTolerance = 0, SkewLineJump = 0,
		ColorProcessingLevel = 2, Encoding = 0, GammaCorrection = 0, TifSplitMode = 0, PdfBpp = 0,
		PdfDpi = 0, MinSpaceBarWidth = 0, DatabarOptions = 0, ShortCode128MinLength = 0, MinLength = 0,
		MaxLength = 999, PdfImageExtractOptions = 0, PdfImageRasterOptions = 0;
	std::string LicenseKey, DebugTraceFile, TifSplitPath, PDFTool, Pattern;
	std::vector<Code> codes;
};

const Code *code(Reader *reader, short index)
{
	return index >= 0 && index < (short)reader->codes.size() ? &reader->codes[index] : nullptr;
}
}

#define SETTING(TYPE, NAME) \
	extern "C" TYPE mtGet##NAME(Reader *reader) { return reader->NAME; } \
	extern "C" TYPE mtSet##NAME(Reader *reader, TYPE value) { return reader->NAME = value; }
#define TEXT(NAME, FIELD, RESULT) \
	extern "C" const char *mtGet##NAME(Reader *reader) { return reader->FIELD.c_str(); } \
	extern "C" RESULT mtSet##NAME(Reader *reader, const char *value) { reader->FIELD = value ? value : ""; return 0; }

SETTING(int, ReadCode39) SETTING(int, ReadEAN13) SETTING(int, ReadEAN8) SETTING(int, ReadUPCA)
SETTING(int, ReadUPCE) SETTING(int, ReadCode128) SETTING(int, ReadCode25) SETTING(int, ReadCode25ni)
SETTING(int, ReadCodabar) SETTING(int, ReadCode93) SETTING(int, ReadPDF417) SETTING(int, ReadMicroPDF417)
SETTING(int, ReadDataMatrix) SETTING(int, ReadQRCode) SETTING(int, ReadDatabar) SETTING(int, MultipleRead)
SETTING(int, ShowCheckDigit) SETTING(int, ReadShortCode128) SETTING(int, Code39NeedStartStop)
SETTING(int, ReadPatchCodes) SETTING(int, UseOverSampling) SETTING(int, ConvertUPCEToEAN13)
SETTING(int, Photometric) SETTING(int, AllowDuplicateValues) SETTING(int, Despeckle)
SETTING(int, ExtendedCode39) SETTING(int, ErrorCorrection) SETTING(int, ReadNumeric)
SETTING(int, MedianFilter) SETTING(int, PdfImageOnly) SETTING(int, Code25Checksum)
SETTING(short, BitmapResolution) SETTING(short, MinOccurrence) SETTING(short, NoiseReduction)
SETTING(short, PageNo) SETTING(short, QuietZoneSize) SETTING(short, MinSeparation)
SETTING(short, ColorThreshold) SETTING(short, SkewTolerance) SETTING(short, SkewLineJump)
SETTING(short, ColorProcessingLevel) SETTING(short, Encoding) SETTING(short, GammaCorrection)
SETTING(short, TifSplitMode) SETTING(short, PdfBpp) SETTING(short, PdfDpi) SETTING(short, MinSpaceBarWidth)
SETTING(short, DatabarOptions) SETTING(short, ShortCode128MinLength) SETTING(short, MinLength)
SETTING(short, MaxLength) SETTING(short, PdfImageExtractOptions) SETTING(short, PdfImageRasterOptions)
TEXT(LicenseKey, LicenseKey, void *) TEXT(DebugTraceFile, DebugTraceFile, void *)
TEXT(TifSplitPath, TifSplitPath, void *) TEXT(PDFTool, PDFTool, short) TEXT(Pattern, Pattern, void *)

extern "C" Reader *mtCreateBarcodeInstance() { return new Reader(); }

extern "C" void *mtDestroyBarcodeInstance(Reader *reader)
{
	delete reader;
	return nullptr;
}

// Scans raw pixels of 8 (grey), 24 (BGR) or 32 (BGRX) bits a pixel; returns the number of codes.
extern "C" short mtScanBarCodeFromBitmapA(Reader *reader, int width, int height, int stride, int bitsPerPixel,
	int resolutionX, int resolutionY, const uint8_t *bits)
{
	reader->codes.clear();
	ImageFormat format = bitsPerPixel == 8 ? ImageFormat::Lum : bitsPerPixel == 24 ? ImageFormat::BGR
		: bitsPerPixel == 32 ? ImageFormat::BGRX : ImageFormat::None;
	const std::pair<int, BarcodeFormats> kinds[] = {
		{reader->ReadCode39, BarcodeFormat::Code39}, {reader->ReadEAN13, BarcodeFormat::EAN13},
		{reader->ReadEAN8, BarcodeFormat::EAN8}, {reader->ReadUPCA, BarcodeFormat::UPCA},
		{reader->ReadUPCE, BarcodeFormat::UPCE}, {reader->ReadCode128, BarcodeFormat::Code128},
		{reader->ReadCode25ni, BarcodeFormat::ITF}, {reader->ReadCodabar, BarcodeFormat::Codabar},
		{reader->ReadCode93, BarcodeFormat::Code93}, {reader->ReadPDF417, BarcodeFormat::PDF417},
		{reader->ReadDataMatrix, BarcodeFormat::DataMatrix},
		{reader->ReadQRCode, BarcodeFormat::QRCode | BarcodeFormat::MicroQRCode},
		{reader->ReadDatabar, BarcodeFormat::DataBar | BarcodeFormat::DataBarExpanded}};
	BarcodeFormats formats;
	for (const auto &kind : kinds)
		if (kind.first)
			formats |= kind.second;
	// No kind switched on reads nothing (zxing would take an empty set as every kind).
	if (format == ImageFormat::None || bits == nullptr || formats.empty())
		return 0;
	DecodeHints hints;
	hints.setFormats(formats).setMaxNumberOfSymbols(reader->MultipleRead ? 255 : 1);
	for (const Result &result : ReadBarcodes(ImageView(bits, width, height, format, stride), hints)) {
		const auto &p = result.position();
		int xs[] = {p[0].x, p[1].x, p[2].x, p[3].x}, ys[] = {p[0].y, p[1].y, p[2].y, p[3].y};
		reader->codes.push_back({result.text(), ToString(result.format()), *std::min_element(xs, xs + 4),
			*std::min_element(ys, ys + 4), *std::max_element(xs, xs + 4), *std::max_element(ys, ys + 4)});
	}
	return (short)reader->codes.size();
}

extern "C" const char *mtGetBarString(Reader *reader, short index)
{
	const Code *found = code(reader, index);
	return found ? found->text.c_str() : nullptr;
}

extern "C" const char *mtGetBarStringType(Reader *reader, short index)
{
	const Code *found = code(reader, index);
	return found ? found->type.c_str() : nullptr;
}

#define CORNER(NAME, FIELD) \
	extern "C" int mtGetBarString##NAME(Reader *reader, short index) \
	{ \
		const Code *found = code(reader, index); \
		return found ? found->FIELD : 0; \
	}
CORNER(Tlx, left) CORNER(Tly, top) CORNER(Brx, right) CORNER(Bry, bottom)
