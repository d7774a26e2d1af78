/*
 * Stand-in for the native secure-value library "nmsssa" that NMSGSV/NMSGSVManager.cs reaches
 * through DllImport: each value is kept in a table slot whose index is its handle, and read back,
 * added to or subtracted from there. Values are held as plain numbers, not disguised in memory.
 * Handles start at 1; 0 means no value. Built by stubs/Sdk/Sdk.csproj into libnmsssa.so.
 */
#include <stdint.h>
#include <stdlib.h>
#include <pthread.h>

/* NM_SECUREVAR_TYPE: 1 byte, 2 short, 3 int, 4 long, 5 int64, 6 float, 7 double, 8 ushort,
 * 9 uint, 10 ulong, 11 uint64. */
enum { S_BYTE = 1, S_SHORT, S_INT, S_LONG, S_INT64, S_FLOAT, S_DOUBLE, S_USHORT, S_UINT, S_ULONG, S_UINT64 };

typedef struct {
	int type; /* 0: free slot */
	union { int64_t n; float f; double d; } v;
} slot_t;

static slot_t *m_slots = NULL;
static int64_t m_count = 0;
static pthread_mutex_t m_lock = PTHREAD_MUTEX_INITIALIZER;

/* Cuts an integer to the width of its type, as the C type would hold it. */
static int64_t fit(int type, int64_t n)
{
	switch (type) {
	case S_BYTE: return (int8_t)n;
	case S_SHORT: return (int16_t)n;
	case S_INT: return (int32_t)n;
	case S_USHORT: return (uint16_t)n;
	case S_UINT: return (uint32_t)n;
	default: return n;
	}
}

static slot_t *find(int64_t h, int kind)
{
	if (h < 1 || h > m_count || m_slots[h - 1].type == 0)
		return NULL;
	slot_t *s = &m_slots[h - 1];
	int k = s->type == S_FLOAT ? 'f' : s->type == S_DOUBLE ? 'd' : 'n';
	return k == kind ? s : NULL;
}

int64_t ctsvar(int type)
{
	int64_t h = 0;
	if (type < S_BYTE || type > S_UINT64)
		return 0;
	pthread_mutex_lock(&m_lock);
	for (int64_t i = 0; i < m_count; i++)
		if (m_slots[i].type == 0) { h = i + 1; break; }
	if (h == 0) {
		slot_t *grown = realloc(m_slots, (size_t)(m_count * 2 + 16) * sizeof(slot_t));
		if (grown != NULL) {
			for (int64_t i = m_count; i < m_count * 2 + 16; i++)
				grown[i].type = 0;
			m_slots = grown;
			h = m_count + 1;
			m_count = m_count * 2 + 16;
		}
	}
	if (h != 0) {
		m_slots[h - 1].type = type;
		m_slots[h - 1].v.d = 0;
		m_slots[h - 1].v.n = 0;
	}
	pthread_mutex_unlock(&m_lock);
	return h;
}

/* op: '=' set, '+' add, '-' subtract */
static int nvl(int64_t h, int64_t value, int op)
{
	pthread_mutex_lock(&m_lock);
	slot_t *s = find(h, 'n');
	if (s != NULL) {
		uint64_t n = (uint64_t)s->v.n;
		n = op == '=' ? (uint64_t)value : op == '+' ? n + (uint64_t)value : n - (uint64_t)value;
		s->v.n = fit(s->type, (int64_t)n);
	}
	pthread_mutex_unlock(&m_lock);
	return s != NULL;
}

static int fvl(int64_t h, float value, int op)
{
	pthread_mutex_lock(&m_lock);
	slot_t *s = find(h, 'f');
	if (s != NULL)
		s->v.f = op == '=' ? value : op == '+' ? s->v.f + value : s->v.f - value;
	pthread_mutex_unlock(&m_lock);
	return s != NULL;
}

static int dvl(int64_t h, double value, int op)
{
	pthread_mutex_lock(&m_lock);
	slot_t *s = find(h, 'd');
	if (s != NULL)
		s->v.d = op == '=' ? value : op == '+' ? s->v.d + value : s->v.d - value;
	pthread_mutex_unlock(&m_lock);
	return s != NULL;
}

/* The C# side marshals bool as a 4-byte int. */
int setnvl(int64_t h, int64_t value) { return nvl(h, value, '='); }
int nvlad(int64_t h, int64_t value) { return nvl(h, value, '+'); }
int nvlsu(int64_t h, int64_t value) { return nvl(h, value, '-'); }
int setfvl(int64_t h, float value) { return fvl(h, value, '='); }
int fvlad(int64_t h, float value) { return fvl(h, value, '+'); }
int fvlsu(int64_t h, float value) { return fvl(h, value, '-'); }
int setdvl(int64_t h, double value) { return dvl(h, value, '='); }
int dvlad(int64_t h, double value) { return dvl(h, value, '+'); }
int dvlsu(int64_t h, double value) { return dvl(h, value, '-'); }

int64_t getnvl(int64_t h)
{
	pthread_mutex_lock(&m_lock);
	slot_t *s = find(h, 'n');
	int64_t n = s != NULL ? s->v.n : 0;
	pthread_mutex_unlock(&m_lock);
	return n;
}

float getfvl(int64_t h)
{
	pthread_mutex_lock(&m_lock);
	slot_t *s = find(h, 'f');
	float f = s != NULL ? s->v.f : 0;
	pthread_mutex_unlock(&m_lock);
	return f;
}

double getdvl(int64_t h)
{
	pthread_mutex_lock(&m_lock);
	slot_t *s = find(h, 'd');
	double d = s != NULL ? s->v.d : 0;
	pthread_mutex_unlock(&m_lock);
	return d;
}

void rlsvar(int64_t h)
{
	pthread_mutex_lock(&m_lock);
	if (h >= 1 && h <= m_count)
		m_slots[h - 1].type = 0;
	pthread_mutex_unlock(&m_lock);
}

void rlsvarall(void)
{
	pthread_mutex_lock(&m_lock);
	free(m_slots);
	m_slots = NULL;
	m_count = 0;
	pthread_mutex_unlock(&m_lock);
}
