/* Stand-in for gdi32.dll's CreateRoundRectRgn under Mono, which maps gdi32.dll to libgdiplus
 * where that function is missing. It builds the rounded rectangle as a libgdiplus region;
 * libgdiplus's GdipCreateRegionHrgn (behind Region.FromHrgn) takes that region as the HRGN. */
typedef void GpPath;
typedef void GpRegion;

extern int GdipCreatePath(int fillMode, GpPath **path);
extern int GdipAddPathArcI(GpPath *path, int x, int y, int width, int height, float startAngle, float sweepAngle);
extern int GdipClosePathFigure(GpPath *path);
extern int GdipCreateRegionPath(GpPath *path, GpRegion **region);
extern int GdipDeletePath(GpPath *path);

void *CreateRoundRectRgn(int left, int top, int right, int bottom, int widthEllipse, int heightEllipse)
{
	GpPath *path = 0;
	GpRegion *region = 0;
	int w = widthEllipse, h = heightEllipse;

	if (w > right - left) w = right - left;
	if (h > bottom - top) h = bottom - top;
	if (GdipCreatePath(0, &path) != 0)
		return 0;
	GdipAddPathArcI(path, left, top, w, h, 180, 90);
	GdipAddPathArcI(path, right - w, top, w, h, 270, 90);
	GdipAddPathArcI(path, right - w, bottom - h, w, h, 0, 90);
	GdipAddPathArcI(path, left, bottom - h, w, h, 90, 90);
	GdipClosePathFigure(path);
	GdipCreateRegionPath(path, &region);
	GdipDeletePath(path);
	return region;
}
