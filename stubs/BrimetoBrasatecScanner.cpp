// Stand-in for the scanner driver (libBrimetoBrasatecScanner.so); no device is attached.
// Each interface object simulates one scanner, which scans a small fixed field of view at a fixed
// range on a thread of its own and calls its listeners back through the director callbacks.
// It exports, with C linkage, each entry point that ScannerNative declares. Errors go to the
// callback that ScannerNative registers, in the call that caused them.

#include <chrono>
#include <cmath>
#include <condition_variable>
#include <cstdio>
#include <cstring>
#include <memory>
#include <mutex>
#include <set>
#include <string>
#include <thread>
#include <vector>

#define API extern "C" __attribute__((visibility("default")))

namespace {

// Error kinds, as ScannerNative maps them.
enum { ERROR_RANGE = 0, ERROR_ARGUMENT = 1, ERROR_STATE = 2 };
typedef void (*ErrorCallback)(int kind, const char *message);
ErrorCallback errorCallback = nullptr;

void raise(int kind, const char *message) {
  if (errorCallback) errorCallback(kind, message);
}

// Values as the managed proxy enums number them.
enum { ANGULAR, SPATIAL, PRESET_ANGLES, PRESET_SPATIALS, TIME_BASED, SPEED };
enum { IDLE, STARTING, RUNNING, SUSPENDING, SUSPENDED, RESUMING, STOPPING };
enum { COARSE, STANDARD, FINE, SUPER_FINE, LOW };
enum { CARTESIAN, CARTESIAN_LUMINANCE, CARTESIAN_LUMINANCE_RGB };
enum { FRAME_SCANNER, FRAME_PROJECT };

// The simulated device.
const double RANGE = 10.0;                            // meters to every point
const double FIELD_OF_VIEW = 0.1;                     // radians, horizontally and vertically
const double POINTS_PER_SECOND = 400.0;
const double ANGLE_MIN = 0.001, ANGLE_MAX = 0.05;     // radians
const double SPATIAL_MIN = 0.01, SPATIAL_MAX = 0.5;   // meters
const double SPEED_MIN = -0.3, SPEED_MAX = 0.3;       // meters per second
const double FREQUENCY = 125.0;                       // hertz, the only one
const int TIME_LIMIT_MIN = 1, TIME_LIMIT_MAX = 3600;  // seconds
const double DEFAULT_STEP = 0.005;                    // radians

bool inRange(double value, double min, double max) { return value >= min && value <= max; }

// A fraction from 0 to 1 as a byte.
unsigned char byteOf(double fraction) { return (unsigned char)std::lround(255 * std::fmin(std::fmax(fraction, 0.0), 1.0)); }

struct SphericalAngles { double horizontal, vertical; };
struct TimeEstimate { double elapsed, remaining, predicted; };
struct ScanEstimate { TimeEstimate time; int scanned, remaining, predicted; };

ScanEstimate estimate(int predicted, int scanned) {
  return {{scanned / POINTS_PER_SECOND, (predicted - scanned) / POINTS_PER_SECOND, predicted / POINTS_PER_SECOND},
          scanned, predicted - scanned, predicted};
}

struct ILuminance { virtual ~ILuminance() {} };
struct OneByteLuminance : ILuminance { unsigned char value = 0; };
struct IColor { virtual ~IColor() {} };
struct RGBColorModel : IColor { unsigned char red = 0, green = 0, blue = 0; };

struct I2DPoint {
  virtual ~I2DPoint() {}
  virtual ILuminance *luminance() { return nullptr; }
  virtual IColor *color() { return nullptr; }
};
struct I3DPoint : I2DPoint {};
struct Cartesian3DPoint : I3DPoint {
  double x, y, z;
  Cartesian3DPoint(double x, double y, double z) : x(x), y(y), z(z) {}
};
struct Cartesian3DPointAndLuminance : Cartesian3DPoint {
  OneByteLuminance lum;
  Cartesian3DPointAndLuminance(double x, double y, double z, unsigned char l) : Cartesian3DPoint(x, y, z) { lum.value = l; }
  ILuminance *luminance() override { return &lum; }
};
struct Cartesian3DPointLuminanceRgb : Cartesian3DPointAndLuminance {
  RGBColorModel rgb;
  Cartesian3DPointLuminanceRgb(double x, double y, double z, unsigned char l, const RGBColorModel &c)
      : Cartesian3DPointAndLuminance(x, y, z, l) { rgb.red = c.red; rgb.green = c.green; rgb.blue = c.blue; }
  IColor *color() override { return &rgb; }
};
typedef std::vector<std::shared_ptr<I3DPoint>> PointVector;
typedef std::vector<int> TypeVector;

// Each resolution reduces to one angular step (horizontal between lines, vertical along a line).
struct ScanResolution {
  virtual ~ScanResolution() {}
  virtual int type() const = 0;
  virtual ScanResolution *clone() const = 0;
  virtual SphericalAngles step() const = 0;
  virtual int timeLimit() const { return 0; }  // seconds, 0 for none
};
struct AngularResolution : ScanResolution {
  SphericalAngles interval{DEFAULT_STEP, DEFAULT_STEP};
  int type() const override { return ANGULAR; }
  ScanResolution *clone() const override { return new AngularResolution(*this); }
  SphericalAngles step() const override { return interval; }
};
struct PresetResolution : AngularResolution {
  int preset = STANDARD;
  int type() const override { return PRESET_ANGLES; }
  ScanResolution *clone() const override { return new PresetResolution(*this); }
};
struct SpatialResolution : ScanResolution {
  double interval = DEFAULT_STEP * RANGE;
  int type() const override { return SPATIAL; }
  ScanResolution *clone() const override { return new SpatialResolution(*this); }
  SphericalAngles step() const override { return {interval / RANGE, interval / RANGE}; }
};
// Lines of the default step, as many as fit in the time limit.
struct TimeBasedResolution : ScanResolution {
  int limit = 60;
  int type() const override { return TIME_BASED; }
  ScanResolution *clone() const override { return new TimeBasedResolution(*this); }
  SphericalAngles step() const override { return {DEFAULT_STEP, DEFAULT_STEP}; }
  int timeLimit() const override { return limit; }
};
// The step is the vertical speed over twice the range, so 0.1 m/s scans like the default.
struct SpeedResolution : ScanResolution {
  double speed = 0.1, frequency = FREQUENCY;
  int type() const override { return SPEED; }
  ScanResolution *clone() const override { return new SpeedResolution(*this); }
  SphericalAngles step() const override {
    double s = std::fmin(std::fmax(std::fabs(speed) / (2 * RANGE), ANGLE_MIN), ANGLE_MAX);
    return {s, s};
  }
};

double presetStep(int preset) {
  switch (preset) {
    case COARSE: return 0.02;
    case LOW: return 0.01;
    case FINE: return 0.0025;
    case SUPER_FINE: return 0.00125;
    default: return DEFAULT_STEP;
  }
}

struct Frame { int type; };

struct ScanParameter {
  ScanResolution *resolution = nullptr;  // views: the objects belong to their makers
  Frame *frame = nullptr;
  int pointFormat = CARTESIAN_LUMINANCE;
  std::string scanFilePath;
  SpatialResolution defaultResolution;
  Frame defaultFrame{FRAME_SCANNER};
  std::vector<std::unique_ptr<ScanResolution>> resolutions;  // made by createScanResolution
  std::vector<std::unique_ptr<Frame>> frames;                // made by createScanFrame
};

// What startScan copies from the parameters.
struct Job {
  SphericalAngles step;
  int lines, pointsPerLine, format;
  std::string path;
};

Job plan(const ScanParameter &p) {
  const ScanResolution &r = p.resolution ? *p.resolution : static_cast<const ScanResolution &>(p.defaultResolution);
  Job job{r.step(), 0, 0, p.pointFormat, p.scanFilePath};
  job.lines = (int)std::floor(FIELD_OF_VIEW / job.step.horizontal + 1e-9) + 1;
  job.pointsPerLine = (int)std::floor(FIELD_OF_VIEW / job.step.vertical + 1e-9) + 1;
  if (r.timeLimit() > 0) {
    int fit = (int)(r.timeLimit() * POINTS_PER_SECOND / job.pointsPerLine);
    if (fit < job.lines) job.lines = fit > 0 ? fit : 1;
  }
  return job;
}

struct ScanDataUpdate { PointVector points; int format; };
struct ScanProgressUpdate { ScanEstimate estimate; double percentage; };
struct ScanStateUpdate { int state; };

std::recursive_mutex mutex;  // guards the scanners, their states and their listener lists

// One listener class for the three kinds; the director callback gets the listener and the update.
struct Listener {
  void (*callback)(void *self, void *update) = nullptr;
  ~Listener();
};

enum { DATA_LISTENERS, PROGRESS_LISTENERS, STATE_LISTENERS };

struct IBrasatecInterface { virtual ~IBrasatecInterface() {} };
struct Scanner;
std::set<Scanner *> scanners;

struct Scanner : IBrasatecInterface {
  std::vector<Listener *> listeners[3];
  int state = IDLE;
  bool closing = false;
  std::condition_variable_any changed;
  std::thread thread;

  Scanner() {
    std::lock_guard<std::recursive_mutex> lock(mutex);
    scanners.insert(this);
  }

  ~Scanner() {
    {
      std::lock_guard<std::recursive_mutex> lock(mutex);
      closing = true;
      scanners.erase(this);
      changed.notify_all();
    }
    if (thread.joinable()) thread.join();
  }

  void notify(int kind, void *update) {
    std::vector<Listener *> copy = listeners[kind];
    for (Listener *l : copy)
      if (l->callback) l->callback(l, update);
  }

  void setState(int s) {
    state = s;
    ScanStateUpdate update{s};
    notify(STATE_LISTENERS, &update);
    changed.notify_all();
  }

  void addListener(int kind, Listener *l) {
    std::lock_guard<std::recursive_mutex> lock(mutex);
    if (!l) { raise(ERROR_ARGUMENT, "No listener"); return; }
    for (Listener *x : listeners[kind]) if (x == l) return;
    listeners[kind].push_back(l);
  }

  void removeListener(int kind, Listener *l) {
    std::lock_guard<std::recursive_mutex> lock(mutex);
    auto &v = listeners[kind];
    for (auto it = v.begin(); it != v.end(); ++it)
      if (*it == l) { v.erase(it); return; }
  }

  void emitLine(const Job &job, int line, FILE *file) {
    double h = -FIELD_OF_VIEW / 2 + line * job.step.horizontal;
    ScanDataUpdate update{{}, job.format};
    for (int i = 0; i < job.pointsPerLine; ++i) {
      double v = -FIELD_OF_VIEW / 2 + i * job.step.vertical;
      double x = RANGE * std::cos(v) * std::cos(h), y = RANGE * std::cos(v) * std::sin(h), z = RANGE * std::sin(v);
      unsigned char lum = byteOf(0.5 + 0.5 * std::sin(40 * h + 70 * v));
      RGBColorModel rgb;
      rgb.red = byteOf(h / FIELD_OF_VIEW + 0.5);
      rgb.green = byteOf(v / FIELD_OF_VIEW + 0.5);
      rgb.blue = (unsigned char)(255 - lum);
      if (job.format == CARTESIAN) update.points.emplace_back(new Cartesian3DPoint(x, y, z));
      else if (job.format == CARTESIAN_LUMINANCE) update.points.emplace_back(new Cartesian3DPointAndLuminance(x, y, z, lum));
      else update.points.emplace_back(new Cartesian3DPointLuminanceRgb(x, y, z, lum, rgb));
      if (file) std::fprintf(file, "%.17g %.17g %.17g\n", x, y, z);
    }
    if (file) std::fflush(file);
    notify(DATA_LISTENERS, &update);
  }

  // Runs one scan: a line of points, then its progress, every line's worth of time.
  void run(Job job) {
    std::unique_lock<std::recursive_mutex> lock(mutex);
    FILE *file = job.path.empty() ? nullptr : std::fopen(job.path.c_str(), "w");
    int total = job.lines * job.pointsPerLine;
    auto lineTime = std::chrono::duration<double>(job.pointsPerLine / POINTS_PER_SECOND);
    if (state == STARTING) setState(RUNNING);
    for (int line = 0; line < job.lines && !closing;) {
      auto due = std::chrono::steady_clock::now() + std::chrono::duration_cast<std::chrono::steady_clock::duration>(lineTime);
      if (changed.wait_until(lock, due, [&] { return closing || state != RUNNING; })) {
        if (state == SUSPENDING) setState(SUSPENDED);
        else if (state == SUSPENDED) changed.wait(lock, [&] { return closing || state != SUSPENDED; });
        else if (state == RESUMING) setState(RUNNING);
        else if (state == STOPPING) break;
        continue;
      }
      emitLine(job, line, file);
      ++line;
      ScanProgressUpdate progress{estimate(total, line * job.pointsPerLine), 100.0 * line / job.lines};
      notify(PROGRESS_LISTENERS, &progress);
    }
    if (file) std::fclose(file);
    if (!closing) setState(IDLE);
  }
};

Listener::~Listener() {
  std::lock_guard<std::recursive_mutex> lock(mutex);
  for (Scanner *s : scanners)
    for (int kind = 0; kind < 3; ++kind) s->removeListener(kind, this);
}

template <class T> T *check(T *p) {
  if (!p) raise(ERROR_ARGUMENT, "Null object");
  return p;
}

int typeAt(TypeVector *v, int index) {
  if (index < 0 || index >= (int)v->size()) { raise(ERROR_RANGE, "Index out of range"); return 0; }
  return (*v)[index];
}

}  // namespace

API void RegisterErrorCallback(ErrorCallback callback) { errorCallback = callback; }

// Common
API IBrasatecInterface *new_IBrasatecInterfaceProxy() { return new Scanner(); }
API void delete_IBrasatecInterfaceProxy(IBrasatecInterface *p) { delete p; }
API SphericalAngles *new_SphericalAnglesProxy(double h, double v) { return new SphericalAngles{h, v}; }
API void delete_SphericalAnglesProxy(SphericalAngles *p) { delete p; }
API double SphericalAnglesProxy_getHorizontalAngle(SphericalAngles *p) { return p->horizontal; }
API double SphericalAnglesProxy_getVerticalAngle(SphericalAngles *p) { return p->vertical; }
API void delete_TimeEstimateProxy(TimeEstimate *p) { delete p; }
API double TimeEstimateProxy_getTimeElapsed(TimeEstimate *p) { return p->elapsed; }
API double TimeEstimateProxy_getTimeRemaining(TimeEstimate *p) { return p->remaining; }
API double TimeEstimateProxy_getPredictedDuration(TimeEstimate *p) { return p->predicted; }
API void delete_IFrameProxy(Frame *p) { delete p; }
API Frame *IFrameProxy_clone(Frame *p) { return new Frame(*p); }
API void delete_I2DPointProxy(I2DPoint *p) { delete p; }
API ILuminance *I2DPointProxy_getLuminance(I2DPoint *p) { return p ? p->luminance() : nullptr; }
API IColor *I2DPointProxy_getColor(I2DPoint *p) { return p ? p->color() : nullptr; }
API I2DPoint *I3DPointProxy_SWIGUpcast(I3DPoint *p) { return p; }
API void delete_I3DPointProxy(I3DPoint *p) { delete p; }
API Cartesian3DPoint *I3DPointProxy_getCartesian3DPoint(I3DPoint *p) { return dynamic_cast<Cartesian3DPoint *>(p); }
API I3DPoint *Cartesian3DPointProxy_SWIGUpcast(Cartesian3DPoint *p) { return p; }
API void delete_Cartesian3DPointProxy(Cartesian3DPoint *p) { delete p; }
API double Cartesian3DPointProxy_getX(Cartesian3DPoint *p) { return p->x; }
API double Cartesian3DPointProxy_getY(Cartesian3DPoint *p) { return p->y; }
API double Cartesian3DPointProxy_getZ(Cartesian3DPoint *p) { return p->z; }
API OneByteLuminance *ILuminanceProxy_getOneByteLuminance(ILuminance *p) { return dynamic_cast<OneByteLuminance *>(p); }
API ILuminance *OneByteLuminanceProxy_SWIGUpcast(OneByteLuminance *p) { return p; }
API unsigned char OneByteLuminanceProxy_getLuminance(OneByteLuminance *p) { return p->value; }
API RGBColorModel *IColorProxy_getRGBColorModel(IColor *p) { return dynamic_cast<RGBColorModel *>(p); }
API IColor *IRGBColorModelProxy_SWIGUpcast(RGBColorModel *p) { return p; }
API unsigned char IRGBColorModelProxy_getRed(RGBColorModel *p) { return p->red; }
API unsigned char IRGBColorModelProxy_getGreen(RGBColorModel *p) { return p->green; }
API unsigned char IRGBColorModelProxy_getBlue(RGBColorModel *p) { return p->blue; }

// Points and vectors
API Cartesian3DPoint *Cartesian3DPointAndLuminanceProxy_SWIGUpcast(Cartesian3DPointAndLuminance *p) { return p; }
API Cartesian3DPointAndLuminance *new_Cartesian3DPointAndLuminanceProxy__SWIG_0(double x, double y, double z, unsigned char l) {
  return new Cartesian3DPointAndLuminance(x, y, z, l);
}
API void delete_Cartesian3DPointAndLuminanceProxy(Cartesian3DPointAndLuminance *p) { delete p; }
API Cartesian3DPointAndLuminance *Cartesian3DPointLuminanceRgbProxy_SWIGUpcast(Cartesian3DPointLuminanceRgb *p) { return p; }
API Cartesian3DPointLuminanceRgb *new_Cartesian3DPointLuminanceRgbProxy__SWIG_0(double x, double y, double z, unsigned char l,
                                                                                unsigned char r, unsigned char g, unsigned char b) {
  RGBColorModel rgb;
  rgb.red = r; rgb.green = g; rgb.blue = b;
  return new Cartesian3DPointLuminanceRgb(x, y, z, l, rgb);
}
API Cartesian3DPointLuminanceRgb *new_Cartesian3DPointLuminanceRgbProxy__SWIG_1(double x, double y, double z, unsigned char l, RGBColorModel *rgb) {
  return check(rgb) ? new Cartesian3DPointLuminanceRgb(x, y, z, l, *rgb) : nullptr;
}
API void delete_Cartesian3DPointLuminanceRgbProxy(Cartesian3DPointLuminanceRgb *p) { delete p; }
API PointVector *new_I3DPointVector() { return new PointVector(); }
API void delete_I3DPointVector(PointVector *p) { delete p; }
API unsigned I3DPointVector_size(PointVector *p) { return (unsigned)p->size(); }
API I3DPoint *I3DPointVector_getitem(PointVector *p, int index) {
  if (index < 0 || index >= (int)p->size()) { raise(ERROR_RANGE, "Index out of range"); return nullptr; }
  return (*p)[index].get();
}
API TypeVector *new_FrameTypeVectorScanner() { return new TypeVector(); }
API void delete_FrameTypeVectorScanner(TypeVector *p) { delete p; }
API unsigned FrameTypeVectorScanner_size(TypeVector *p) { return (unsigned)p->size(); }
API int FrameTypeVectorScanner_getitem(TypeVector *p, int index) { return typeAt(p, index); }
API TypeVector *new_PointFormatTypeVector() { return new TypeVector(); }
API void delete_PointFormatTypeVector(TypeVector *p) { delete p; }
API unsigned PointFormatTypeVector_size(TypeVector *p) { return (unsigned)p->size(); }
API int PointFormatTypeVector_getitem(TypeVector *p, int index) { return typeAt(p, index); }
API TypeVector *new_PresetTypeVector() { return new TypeVector(); }
API void delete_PresetTypeVector(TypeVector *p) { delete p; }
API unsigned PresetTypeVector_size(TypeVector *p) { return (unsigned)p->size(); }
API int PresetTypeVector_getitem(TypeVector *p, int index) { return typeAt(p, index); }
API TypeVector *new_ResolutionTypeVector() { return new TypeVector(); }
API void delete_ResolutionTypeVector(TypeVector *p) { delete p; }
API unsigned ResolutionTypeVector_size(TypeVector *p) { return (unsigned)p->size(); }
API int ResolutionTypeVector_getitem(TypeVector *p, int index) { return typeAt(p, index); }

// Scanner
API IBrasatecInterface *IBrasatecScannerProxy_SWIGUpcast(Scanner *p) { return p; }
API void delete_IBrasatecScannerProxy(Scanner *p) { delete p; }
API Scanner *IBrasatecScannerProxy_getBrasatecScanner(IBrasatecInterface *p) { return dynamic_cast<Scanner *>(p); }
API void IBrasatecScannerProxy_addScanDataListener(Scanner *s, Listener *l) { s->addListener(DATA_LISTENERS, l); }
API void IBrasatecScannerProxy_removeScanDataListener(Scanner *s, Listener *l) { s->removeListener(DATA_LISTENERS, l); }
API void IBrasatecScannerProxy_addScanProgressListener(Scanner *s, Listener *l) { s->addListener(PROGRESS_LISTENERS, l); }
API void IBrasatecScannerProxy_removeScanProgressListener(Scanner *s, Listener *l) { s->removeListener(PROGRESS_LISTENERS, l); }
API void IBrasatecScannerProxy_addScanStateListener(Scanner *s, Listener *l) { s->addListener(STATE_LISTENERS, l); }
API void IBrasatecScannerProxy_removeScanStateListener(Scanner *s, Listener *l) { s->removeListener(STATE_LISTENERS, l); }

API int IBrasatecScannerProxy_getScanningState(Scanner *s) {
  std::lock_guard<std::recursive_mutex> lock(mutex);
  return s->state;
}

API void IBrasatecScannerProxy_startScan(Scanner *s, ScanParameter *p) {
  std::lock_guard<std::recursive_mutex> lock(mutex);
  if (!check(p)) return;
  if (s->state != IDLE) { raise(ERROR_STATE, "A scan is under way"); return; }
  // The last scan's thread has set Idle and only returns now.
  if (s->thread.joinable()) s->thread.join();
  Job job = plan(*p);
  s->setState(STARTING);
  s->thread = std::thread(&Scanner::run, s, job);
}

API void IBrasatecScannerProxy_stopScan(Scanner *s) {
  std::lock_guard<std::recursive_mutex> lock(mutex);
  if (s->state == IDLE || s->state == STOPPING) { raise(ERROR_STATE, "No scan to stop"); return; }
  s->setState(STOPPING);
}

API void IBrasatecScannerProxy_suspendScan(Scanner *s) {
  std::lock_guard<std::recursive_mutex> lock(mutex);
  if (s->state != STARTING && s->state != RUNNING) { raise(ERROR_STATE, "No running scan to suspend"); return; }
  s->setState(SUSPENDING);
}

API void IBrasatecScannerProxy_resumeScan(Scanner *s) {
  std::lock_guard<std::recursive_mutex> lock(mutex);
  if (s->state != SUSPENDING && s->state != SUSPENDED) { raise(ERROR_STATE, "No suspended scan to resume"); return; }
  s->setState(RESUMING);
}

API ScanParameter *IBrasatecScannerProxy_createScanParameter(Scanner *) { return new ScanParameter(); }

// Scan parameters and estimates
API void delete_IScanParameterProxy(ScanParameter *p) { delete p; }
API ScanResolution *IScanParameterProxy_getResolution(ScanParameter *p) { return p->resolution; }
API void IScanParameterProxy_setResolution(ScanParameter *p, ScanResolution *r) { p->resolution = r; }
API Frame *IScanParameterProxy_getFrame(ScanParameter *p) { return p->frame; }
API void IScanParameterProxy_setFrame(ScanParameter *p, Frame *f) { p->frame = f; }
API int IScanParameterProxy_getPointFormatType(ScanParameter *p) { return p->pointFormat; }

API void IScanParameterProxy_setPointFormatType(ScanParameter *p, int format) {
  if (format < CARTESIAN || format > CARTESIAN_LUMINANCE_RGB) { raise(ERROR_ARGUMENT, "The device does not offer this point format"); return; }
  p->pointFormat = format;
}

// The caller's marshaller frees the copy.
API char *IScanParameterProxy_getScanFilePath(ScanParameter *p) { return strdup(p->scanFilePath.c_str()); }
API void IScanParameterProxy_setScanFilePath(ScanParameter *p, const char *path) { p->scanFilePath = path ? path : ""; }
API TypeVector *IScanParameterProxy_listAllScanResolutionTypes(ScanParameter *) { return new TypeVector{ANGULAR, SPATIAL, PRESET_ANGLES, TIME_BASED, SPEED}; }
API TypeVector *IScanParameterProxy_listAllFrameTypes(ScanParameter *) { return new TypeVector{FRAME_SCANNER, FRAME_PROJECT}; }
API TypeVector *IScanParameterProxy_listAllPointFormatTypes(ScanParameter *) { return new TypeVector{CARTESIAN, CARTESIAN_LUMINANCE, CARTESIAN_LUMINANCE_RGB}; }

API ScanResolution *IScanParameterProxy_createScanResolution(ScanParameter *p, int type) {
  ScanResolution *r;
  switch (type) {
    case ANGULAR: r = new AngularResolution(); break;
    case SPATIAL: r = new SpatialResolution(); break;
    case PRESET_ANGLES: r = new PresetResolution(); break;
    case TIME_BASED: r = new TimeBasedResolution(); break;
    case SPEED: r = new SpeedResolution(); break;
    default: raise(ERROR_ARGUMENT, "The device does not offer this resolution type"); return nullptr;
  }
  p->resolutions.emplace_back(r);
  return r;
}

API Frame *IScanParameterProxy_createScanFrame(ScanParameter *p, int type) {
  if (type != FRAME_SCANNER && type != FRAME_PROJECT) { raise(ERROR_ARGUMENT, "The device does not offer this frame type"); return nullptr; }
  p->frames.emplace_back(new Frame{type});
  return p->frames.back().get();
}

API ScanEstimate *IScanParameterProxy_estimateScan(ScanParameter *p) {
  Job job = plan(*p);
  return new ScanEstimate(estimate(job.lines * job.pointsPerLine, 0));
}

API ScanResolution *IScanParameterProxy_getDefaultResolution(ScanParameter *p) { return &p->defaultResolution; }
API Frame *IScanParameterProxy_getDefaultFrame(ScanParameter *p) { return &p->defaultFrame; }
API void delete_IScanEstimateProxy(ScanEstimate *p) { delete p; }
API TimeEstimate *IScanEstimateProxy_getTimeEstimate(ScanEstimate *p) { return &p->time; }
API int IScanEstimateProxy_getPointsNumberRemaining(ScanEstimate *p) { return p->remaining; }
API int IScanEstimateProxy_getPointsNumberScanned(ScanEstimate *p) { return p->scanned; }
API int IScanEstimateProxy_getPointsNumberPredicted(ScanEstimate *p) { return p->predicted; }

// Resolutions
API void delete_IScanResolutionProxy(ScanResolution *p) { delete p; }
API int IScanResolutionProxy_getResolutionType(ScanResolution *p) { return p->type(); }
API ScanResolution *IScanResolutionProxy_clone(ScanResolution *p) { return p->clone(); }
API AngularResolution *IScanResolutionProxy_getResolutionAngular(ScanResolution *p) { return dynamic_cast<AngularResolution *>(p); }
API PresetResolution *IScanResolutionProxy_getResolutionPreset(ScanResolution *p) { return dynamic_cast<PresetResolution *>(p); }
API SpatialResolution *IScanResolutionProxy_getResolutionSpatial(ScanResolution *p) { return dynamic_cast<SpatialResolution *>(p); }
API TimeBasedResolution *IScanResolutionProxy_getResolutionTimeBased(ScanResolution *p) { return dynamic_cast<TimeBasedResolution *>(p); }
API SpeedResolution *IScanResolutionProxy_getResolutionSpeed(ScanResolution *p) { return dynamic_cast<SpeedResolution *>(p); }

API ScanResolution *IResolutionAngularProxy_SWIGUpcast(AngularResolution *p) { return p; }
API void delete_IResolutionAngularProxy(AngularResolution *p) { delete p; }
API SphericalAngles *IResolutionAngularProxy_getIntervalInRadian(AngularResolution *p) { return new SphericalAngles(p->interval); }
API SphericalAngles *IResolutionAngularProxy_getResolutionMin(AngularResolution *) { return new SphericalAngles{ANGLE_MIN, ANGLE_MIN}; }
API SphericalAngles *IResolutionAngularProxy_getResolutionMax(AngularResolution *) { return new SphericalAngles{ANGLE_MAX, ANGLE_MAX}; }

API void IResolutionAngularProxy_setIntervalInRadian(AngularResolution *p, SphericalAngles *interval) {
  if (!check(interval)) return;
  if (!inRange(interval->horizontal, ANGLE_MIN, ANGLE_MAX) || !inRange(interval->vertical, ANGLE_MIN, ANGLE_MAX)) {
    raise(ERROR_RANGE, "Angular interval out of range");
    return;
  }
  p->interval = *interval;
}

API ScanResolution *IResolutionPresetProxy_SWIGUpcast(PresetResolution *p) { return p; }
API void delete_IResolutionPresetProxy(PresetResolution *p) { delete p; }
API TypeVector *IResolutionPresetProxy_listSupportedPresetTypes(PresetResolution *) { return new TypeVector{COARSE, LOW, STANDARD, FINE, SUPER_FINE}; }
API int IResolutionPresetProxy_getPresetType(PresetResolution *p) { return p->preset; }

// A preset sets the angular interval it stands for.
API void IResolutionPresetProxy_setPresetType(PresetResolution *p, int preset) {
  if (preset < COARSE || preset > LOW) { raise(ERROR_ARGUMENT, "The device does not offer this preset"); return; }
  p->preset = preset;
  p->interval = {presetStep(preset), presetStep(preset)};
}

API ScanResolution *IResolutionSpatialProxy_SWIGUpcast(SpatialResolution *p) { return p; }
API void delete_IResolutionSpatialProxy(SpatialResolution *p) { delete p; }
API double IResolutionSpatialProxy_getIntervalInMeter(SpatialResolution *p) { return p->interval; }
API double IResolutionSpatialProxy_getResolutionMin(SpatialResolution *) { return SPATIAL_MIN; }
API double IResolutionSpatialProxy_getResolutionMax(SpatialResolution *) { return SPATIAL_MAX; }

API void IResolutionSpatialProxy_setIntervalInMeter(SpatialResolution *p, double interval) {
  if (!inRange(interval, SPATIAL_MIN, SPATIAL_MAX)) { raise(ERROR_RANGE, "Spatial interval out of range"); return; }
  p->interval = interval;
}

API ScanResolution *IResolutionSpeedProxy_SWIGUpcast(SpeedResolution *p) { return p; }
API void delete_IResolutionSpeedProxy(SpeedResolution *p) { delete p; }
API double IResolutionSpeedProxy_getVerticalSpeed(SpeedResolution *p) { return p->speed; }
API double IResolutionSpeedProxy_getVerticalSpeedMin(SpeedResolution *) { return SPEED_MIN; }
API double IResolutionSpeedProxy_getVerticalSpeedMax(SpeedResolution *) { return SPEED_MAX; }
API double IResolutionSpeedProxy_getFrequency(SpeedResolution *p) { return p->frequency; }
API double IResolutionSpeedProxy_getFrequencyMin(SpeedResolution *) { return FREQUENCY; }
API double IResolutionSpeedProxy_getFrequencyMax(SpeedResolution *) { return FREQUENCY; }

API void IResolutionSpeedProxy_setVerticalSpeed(SpeedResolution *p, double speed) {
  if (!inRange(speed, SPEED_MIN, SPEED_MAX)) { raise(ERROR_RANGE, "Vertical speed out of range"); return; }
  p->speed = speed;
}

API void IResolutionSpeedProxy_setFrequency(SpeedResolution *p, double frequency) {
  if (frequency != FREQUENCY) { raise(ERROR_RANGE, "Frequency out of range"); return; }
  p->frequency = frequency;
}

API ScanResolution *IResolutionTimeBasedProxy_SWIGUpcast(TimeBasedResolution *p) { return p; }
API void delete_IResolutionTimeBasedProxy(TimeBasedResolution *p) { delete p; }
API int IResolutionTimeBasedProxy_getTimeLimit(TimeBasedResolution *p) { return p->limit; }
API int IResolutionTimeBasedProxy_getTimeLimitMin(TimeBasedResolution *) { return TIME_LIMIT_MIN; }
API int IResolutionTimeBasedProxy_getTimeLimitMax(TimeBasedResolution *) { return TIME_LIMIT_MAX; }

API void IResolutionTimeBasedProxy_setTimeLimit(TimeBasedResolution *p, int limit) {
  if (limit < TIME_LIMIT_MIN || limit > TIME_LIMIT_MAX) { raise(ERROR_RANGE, "Time limit out of range"); return; }
  p->limit = limit;
}

// Listeners and updates. A listener's own methods do nothing; only its director callback acts.
API Listener *new_IScanDataListenerProxy() { return new Listener(); }
API void delete_IScanDataListenerProxy(Listener *p) { delete p; }
API void IScanDataListenerProxy_onScanDataUpdate(Listener *, ScanDataUpdate *) {}
API void SwigDirectorIScanDataListenerProxy_director_connect(Listener *p, void (*callback)(void *, void *)) { p->callback = callback; }
API Listener *new_IScanProgressListenerProxy() { return new Listener(); }
API void delete_IScanProgressListenerProxy(Listener *p) { delete p; }
API void IScanProgressListenerProxy_onScanProgress(Listener *, ScanProgressUpdate *) {}
API void IScanProgressListenerProxy_director_connect(Listener *p, void (*callback)(void *, void *)) { p->callback = callback; }
API Listener *new_IScanStateListenerProxy() { return new Listener(); }
API void delete_IScanStateListenerProxy(Listener *p) { delete p; }
API void IScanStateListenerProxy_onScanStateChange(Listener *, ScanStateUpdate *) {}
API void IScanStateListenerProxy_director_connect(Listener *p, void (*callback)(void *, void *)) { p->callback = callback; }

API ScanDataUpdate *new_ScanDataUpdateProxy(PointVector *points, int format) {
  return check(points) ? new ScanDataUpdate{*points, format} : nullptr;
}
API void delete_ScanDataUpdateProxy(ScanDataUpdate *p) { delete p; }
API PointVector *ScanDataUpdateProxy_getPointSet(ScanDataUpdate *p) { return new PointVector(p->points); }
API int ScanDataUpdateProxy_getPointFormatType(ScanDataUpdate *p) { return p->format; }
API ScanProgressUpdate *new_ScanProgressUpdateProxy(ScanEstimate *e, double percentage) {
  return check(e) ? new ScanProgressUpdate{*e, percentage} : nullptr;
}
API void delete_ScanProgressUpdateProxy(ScanProgressUpdate *p) { delete p; }
API ScanEstimate *ScanProgressUpdateProxy_getEstimate(ScanProgressUpdate *p) { return &p->estimate; }
API double ScanProgressUpdateProxy_getPrecentageDone(ScanProgressUpdate *p) { return p->percentage; }
API ScanStateUpdate *new_ScanStateUpdateProxy(int state) { return new ScanStateUpdate{state}; }
API void delete_ScanStateUpdateProxy(ScanStateUpdate *p) { delete p; }
API int ScanStateUpdateProxy_getScanState(ScanStateUpdate *p) { return p->state; }
