/* Stand-in for StrikerLogic, the game's native football match engine.
 * Plain: a match clock, the two formations, a ball carried by the controlled
 * player and shots that score when charged enough -- nothing else. */
#include <string.h>

enum { GAME_PLAYING = 1, GAME_END = 2, GAME_GOAL = 6, GAME_HALFTIME = 12 };
enum { STOPPED = 0, RUNNING = 1, SHOOTING = 3 };
#define HALF_MS 2700000.0
#define FULL_MS 5400000.0
#define STEP (150.0f / 40.0f) /* units per update */

static float form[2][10][2], pos[2][10][2], ball[3], in[2][2], accel[2];
static int push[2], force[2], st[25];
static int two, goals[2], frames, halfDone, endDone, goalPending;
static double stepMs = 750.0;

static double now(void) { double t = frames * stepMs; return t > FULL_MS ? FULL_MS : t; }
static float clampf(float v, float lo, float hi) { return v < lo ? lo : v > hi ? hi : v; }

static int nearest(int t) {
    int best = 0; float bd = 1e30f;
    for (int i = 0; i < 10; i++) {
        float dx = pos[t][i][0] - ball[0], dz = pos[t][i][1] - ball[2], d = dx * dx + dz * dz;
        if (d < bd) { bd = d; best = i; }
    }
    return best;
}

static void kickoff(void) { memcpy(pos, form, sizeof pos); memset(ball, 0, sizeof ball); }

static void reset(void) {
    frames = halfDone = endDone = goalPending = 0;
    memset(goals, 0, sizeof goals); memset(force, 0, sizeof force); memset(push, 0, sizeof push);
    memset(in, 0, sizeof in); memset(st, 0, sizeof st);
    kickoff();
}

static void setFormation(int t, const unsigned char *tac) {
    for (int i = 0; i < 10; i++) {
        int b = tac ? tac[9 + 35 * i + 17] : 0x77, px = b >> 4, py = b & 15;
        float x = ((px > 14 ? 14 : px) / 14.0f - 0.5f) * 700.0f, z = -650.0f + py / 15.0f * 600.0f;
        form[t][i][0] = t ? -x : x;
        form[t][i][1] = t ? -z : z;
    }
}

int init(const unsigned char *tactic0, const unsigned char *tactic1, int online, const unsigned char *ipServer,
         int typeOfIA, int cameraType, int minutes, int typeOfControl, int twoPlayers) {
    (void)online; (void)ipServer; (void)typeOfIA; (void)cameraType; (void)typeOfControl;
    stepMs = FULL_MS / ((minutes > 0 ? minutes : 3) * 60.0 * 40.0);
    two = twoPlayers;
    setFormation(0, tactic0);
    setFormation(1, tactic1);
    reset();
    return 1;
}

void setInputs(float x, float y, int p) { in[0][0] = x; in[0][1] = y; push[0] = p; }
void setInputsPlayer2(float x, float y, int p) { in[1][0] = x; in[1][1] = y; push[1] = p; }
void setAccelerometer(float x, float y) { accel[0] = x; accel[1] = y; }

void updateState(void) {
    if (now() >= FULL_MS) return;
    frames++;
    memset(st, 0, sizeof st);
    for (int t = 0; t < (two ? 2 : 1); t++) {
        int c = nearest(t), s = t ? 11 + c : c;
        float *p = pos[t][c];
        p[0] = clampf(p[0] + in[t][0] * STEP, -400, 400);
        p[1] = clampf(p[1] - in[t][1] * STEP, -700, 700);
        if (in[t][0] != 0 || in[t][1] != 0) st[s] = RUNNING;
        if (t == 0) { ball[0] = p[0]; ball[1] = 0; ball[2] = clampf(p[1] + 10, -700, 700); }
        if (push[t]) { if (force[t] < 30) force[t]++; }
        else if (force[t]) {
            st[s] = SHOOTING;
            if (force[t] >= 15) { goals[t]++; goalPending = 1; kickoff(); }
            force[t] = 0;
        }
    }
}

static void put(float *d, float x, float z) { d[0] = x; d[1] = z; d[2] = ball[0]; d[3] = ball[2]; }

int getState(float *pd, int *states) {
    double t = now();
    int state = GAME_PLAYING;
    if (t >= HALF_MS && !halfDone) { halfDone = 1; state = GAME_HALFTIME; }
    else if (t >= FULL_MS && !endDone) { endDone = 1; state = GAME_END; }
    else if (goalPending) { goalPending = 0; state = GAME_GOAL; }
    if (pd) {
        for (int k = 0; k < 2; k++)
            for (int i = 0; i < 10; i++) put(pd + 44 * k + 4 * i, pos[k][i][0], pos[k][i][1]);
        put(pd + 40, 0, -680);
        put(pd + 84, 0, 680);
        for (int r = 0; r < 3; r++) put(pd + 88 + 4 * r, 420, -200 + 200 * r);
        memcpy(pd + 100, ball, sizeof ball);
        for (int k = 0; k < 2; k++) {
            float *a = pd + 103 + 4 * k, *p = pos[k][nearest(k)];
            a[0] = p[0]; a[1] = p[1];
            a[2] = p[0] + (force[k] >= 15 ? accel[0] * 100 : 0);
            a[3] = p[1] + (k ? -100 : 100);
        }
    }
    if (states) memcpy(states, st, sizeof st);
    return state;
}

int getMatchTime(void) { return (int)now(); }
void closeLibrary(int online) { (void)online; reset(); }
int getLocalGoals(void) { return goals[0]; }
int getVisitorGoals(void) { return goals[1]; }
int getForceStatus(void) { return force[0]; }
int collisionType(void) { return -1; }
void release(int timeWait) { (void)timeWait; }

int setKeepersHandPosition(float x0, float y0, float z0, float x1, float y1, float z1, int c0, int c1) {
    return 0;
}
