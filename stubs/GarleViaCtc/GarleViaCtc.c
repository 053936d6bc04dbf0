/*
 * A working stand-in for the native formula engine library that the formula wrapper (part 034,
 * CALVETIX.GarleVia.Wrapper) imports as "CALVETIX.GarleViaCtcV12.02.dll" (Formula) and
 * "CALVETIX.SolroVikV12.02.dll" (FormulaWorkspace). The original was not shipped; this file is written
 * from the wrapper's DllImport declarations, its error codes, operator and constant lists and comments,
 * and has only the entry points the wrapper declares. GarleViaCtc.targets builds it into one library and
 * gives the second name an empty library that loads the first, so both names share one engine state.
 *
 * Strings: plain strings arrive as UTF-16 (CharSet.Unicode), LPTStr strings and StringBuilders as UTF-8
 * (as Mono marshals LPTStr on Linux); bool is a 4-byte int, char one UTF-16 unit.
 * Formulas: infix + - * / ^ MOD = <> < <= > >= AND OR XOR SHL SHR ANDB ORB XORB, unary -, brackets,
 * functions NAME(a;b;...) by the names the wrapper lists, the constants PI SYSTEMRATE SYSTEMTIME LOCALTIME
 * SAMPLERATE("v") SAMPLETIME("v"), variables by name or reference in double quotes, numbers with the
 * engine-wide decimal and thousands separators, binary masks \0101\, comments from slash-star to star-slash,
 * registered user functions by their search name. A value that is not computable is NaN inside and the
 * workspace's no-value value outside. Time: the workspace time stamp once set, else calculation count /
 * system rate, per formula.
 */
#define _GNU_SOURCE
#include <locale.h>
#include <math.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/time.h>
#include <time.h>
#include "../Utf16.h"

typedef uint16_t wch;
typedef unsigned int u32;
#define ERR(n) (0xE1000000u | (n))
enum { E_WORKSPACE, E_PARAMETER, E_VARIABLE, E_PLAUSIBILITY, E_ELEMENTS, E_BRACKETS_OPEN, E_BRACKETS_CLOSE,
    E_CLOSE_WITHOUT_OPEN, E_CLOSE_WRONG_POSITION, E_OPEN_AFTER_CLOSE, E_OPEN_AFTER_OPERAND, E_START_WITH_CLOSE,
    E_EMPTY_BRACKETS, E_CLOSE_AFTER_OPERATOR, E_OPERATOR_AT_BEGIN, E_OPERATOR_AFTER_OPERATOR, E_OPERAND_AFTER_CLOSE,
    E_OPERAND_AFTER_OPERAND, E_OPERAND_MISSING, E_OPEN_NEEDED, E_UNKNOWN_CATEGORY, E_NUMBER, E_THOUSANDS, E_ITSELF,
    E_OPERAND_TYPE, E_NOT_AVAILABLE, E_TOO_MANY_OPERANDS, E_OPERAND_COUNT, E_COMMENT, E_TOO_MANY_VARIABLES,
    E_BUFFER_SIZE = 0x20 };
/* OperatorType codes of the wrapper */
enum { O_ADD = 2, O_SUB, O_MUL, O_POW, O_DIV, O_MOD, O_ABS, O_SIGN, O_PREV, O_EQ, O_NE, O_LT, O_LE, O_GT, O_GE, O_AND,
    O_OR, O_XOR, O_SHL, O_SHR, O_SIN, O_COS, O_TAN, O_SINH, O_COSH, O_TANH, O_ASIN, O_ACOS, O_ATAN, O_EXP, O_LOG,
    O_LN, O_SQRT, O_IF, O_ANDB, O_ORB, O_XORB, O_NOTB, O_TESTBIT, O_TESTMASK, O_TESTMASKS, O_TIMER, O_MIN, O_MAX,
    O_MEAN, O_MINOR, O_MAJOR, O_FLOOR, O_CEIL, O_ROUND, O_INT, O_INT_ADD, O_INT_UP, O_DIFF, O_TIME, O_LIN, O_EDGE_POS,
    O_EDGE_NEG, O_TFF, O_DFF, O_MF, O_COUNTER, O_TIMEDIFF, O_IS_NOVALUE, O_COUNT, O_EXTERNAL, O_SEPARATOR, O_NEG,
    O_PREVN, O_NOT, O_VALID, O_SECOND, O_MINUTE, O_HOUR, O_BW_HP, O_BW_LP, O_BW_BP, O_BW_BS, O_ANGLE, O_RADIUS };
/* ElementType codes of the wrapper */
enum { K_OP = 0, K_EXT_GENERAL = 3, K_EXT_NUMERICAL = 4, K_CONST = 16, K_INTERNAL = 17, K_VAR = 18 };

static const struct { const char *name; unsigned char op, min, max; } FUNCS[] = {
    {"ABS", O_ABS, 1, 1}, {"SIGN", O_SIGN, 1, 1}, {"NEG", O_NEG, 1, 1}, {"PREV", O_PREV, 1, 1}, {"PREVN", O_PREVN, 2, 2},
    {"NOT", O_NOT, 1, 1}, {"SIN", O_SIN, 1, 1}, {"COS", O_COS, 1, 1}, {"TAN", O_TAN, 1, 1}, {"SINH", O_SINH, 1, 1},
    {"COSH", O_COSH, 1, 1}, {"TANH", O_TANH, 1, 1}, {"ASIN", O_ASIN, 1, 1}, {"ACOS", O_ACOS, 1, 1}, {"ATAN", O_ATAN, 1, 1},
    {"EXP", O_EXP, 1, 1}, {"LOG", O_LOG, 1, 1}, {"LN", O_LN, 1, 1}, {"SQRT", O_SQRT, 1, 1}, {"FLOOR", O_FLOOR, 1, 1},
    {"CEIL", O_CEIL, 1, 1}, {"ROUND", O_ROUND, 1, 1}, {"IF", O_IF, 3, 3}, {"NOTB", O_NOTB, 1, 1},
    {"TESTBIT", O_TESTBIT, 2, 2}, {"TESTMASK", O_TESTMASK, 2, 2}, {"TESTMASKS", O_TESTMASKS, 2, 2},
    {"TIMER", O_TIMER, 2, 2}, {"MIN", O_MIN, 1, 1}, {"MAX", O_MAX, 1, 1}, {"MEAN", O_MEAN, 1, 1}, {"INT", O_INT, 1, 1},
    {"INT_ADD", O_INT_ADD, 1, 1}, {"INT_UP", O_INT_UP, 1, 1}, {"DIFF", O_DIFF, 1, 1}, {"TIME", O_TIME, 1, 1},
    {"LIN", O_LIN, 5, 5}, {"EDGE_POS", O_EDGE_POS, 1, 1}, {"EDGE_NEG", O_EDGE_NEG, 1, 1}, {"MINOR", O_MINOR, 2, 2},
    {"MAJOR", O_MAJOR, 2, 2}, {"VALID", O_VALID, 1, 1}, {"TFF", O_TFF, 1, 1}, {"DFF", O_DFF, 2, 2}, {"MF", O_MF, 1, 2},
    {"COUNT", O_COUNTER, 2, 2}, {"TIMEDIFF", O_TIMEDIFF, 2, 2}, {"SECOND", O_SECOND, 1, 1}, {"MINUTE", O_MINUTE, 1, 1},
    {"HOUR", O_HOUR, 1, 1}, {"FILT_BW_HP", O_BW_HP, 4, 4}, {"FILT_BW_LP", O_BW_LP, 4, 4}, {"FILT_BW_BP", O_BW_BP, 5, 5},
    {"FILT_BW_BS", O_BW_BS, 5, 5}, {"ANGLE", O_ANGLE, 2, 2}, {"RADIUS", O_RADIUS, 2, 2}, {"IS_NOVALUE", O_IS_NOVALUE, 1, 1}};
static const struct { const char *name; unsigned char op, prec; } INFIX[] = {
    {"OR", O_OR, 1}, {"XOR", O_XOR, 1}, {"ORB", O_ORB, 1}, {"XORB", O_XORB, 1}, {"AND", O_AND, 2}, {"ANDB", O_ANDB, 2},
    {"<>", O_NE, 3}, {"<=", O_LE, 3}, {">=", O_GE, 3}, {"=", O_EQ, 3}, {"<", O_LT, 3}, {">", O_GT, 3}, {"SHL", O_SHL, 4},
    {"SHR", O_SHR, 4}, {"+", O_ADD, 5}, {"-", O_SUB, 5}, {"*", O_MUL, 6}, {"/", O_DIV, 6}, {"MOD", O_MOD, 6}, {"^", O_POW, 7}};
#define COUNT_OF(a) ((int)(sizeof(a) / sizeof((a)[0])))

typedef struct { int id; char *name, *ref, *desc; double rate, *value; } Var;
typedef struct { int addUnknown, autoId, nv, cap; double noValue, rate, ts; Var *v; } Workspace;
typedef struct { int kind, op, nch, ch[8], var, nbuf; long k; double val, st[4], *buf; } Node;
typedef struct { int ws, root, n, cap; long k; double tprev; Node *nodes; } Formula;
typedef struct { char *search, *dll; int npar, min, numerical; } Ext;

#define MAXW 4096
#define MAXF 65536
#define MAXNODES 4096
static Workspace *W[MAXW];
static Formula *F[MAXF];
static Ext *X;
static int NX;
static wch decimalSep = '.', thousandsSep = ',';

static Workspace *wsp(int i) { return i >= 0 && i < MAXW ? W[i] : NULL; }
static Formula *fml(int i) { return i >= 0 && i < MAXF ? F[i] : NULL; }
static int claim(void **tab, int max, void *obj)
{
    for (int i = 0; i < max; i++)
        if (!tab[i] && __sync_bool_compare_and_swap(&tab[i], NULL, obj)) return i;
    return -1;
}

static char *dup8(const wch *s)
{
    int n = 0;
    while (s && s[n]) n++;
    char *o = malloc(n * 3 + 1);
    seg(s, n, o, n * 3 + 1);
    return o;
}
static u32 put(char *o, unsigned max, const char *s)
{
    if (!o || strlen(s) + 1 > max) return ERR(E_BUFFER_SIZE);
    strcpy(o, s);
    return 0;
}
static int kw(const wch *s, int len, const char *w)
{
    int i;
    for (i = 0; i < len; i++) {
        wch c = s[i] >= 'a' && s[i] <= 'z' ? s[i] - 32 : s[i];
        if (!w[i] || c != (unsigned char)w[i]) return 0;
    }
    return !w[i];
}

/* ---- workspaces ---- */
unsigned AddWorkspace(int *index)
{
    Workspace *w = calloc(1, sizeof *w);
    w->noValue = NAN; w->rate = 1; w->ts = NAN;
    if ((*index = claim((void **)W, MAXW, w)) < 0) { free(w); return ERR(E_WORKSPACE); }
    return 0;
}
static void freevar(Var *v) { free(v->name); free(v->ref); free(v->desc); }
unsigned ClearVariablesOfWorkspace(int i)
{
    Workspace *w = wsp(i);
    if (!w) return ERR(E_WORKSPACE);
    for (int k = 0; k < w->nv; k++) freevar(&w->v[k]);
    w->nv = 0;
    return 0;
}
unsigned DeleteWorkspace(int i)
{
    Workspace *w = wsp(i);
    if (!w) return ERR(E_WORKSPACE);
    ClearVariablesOfWorkspace(i);
    free(w->v); free(w); W[i] = NULL;
    return 0;
}
#define WS(i) Workspace *w = wsp(i); if (!w) return ERR(E_WORKSPACE)
unsigned ChangeNoValueValueOfWorkspace(int i, double v) { WS(i); w->noValue = v; return 0; }
unsigned ChangeSystemRateOfWorkspace(int i, double v) { WS(i); if (!(v > 0)) return ERR(E_PARAMETER); w->rate = v; return 0; }
unsigned SetTimeStampOfWorkspace(int i, double v) { WS(i); w->ts = v; return 0; }
unsigned GetTimeStampOfWorkspace(int i, double *v) { WS(i); *v = w->ts; return 0; }
unsigned SetAddUnknownVariablesToWorkspace(int i, int v) { WS(i); w->addUnknown = v != 0; return 0; }
unsigned GetAddUnknownVariablesToWorkspace(int i, int *v) { WS(i); *v = w->addUnknown; return 0; }

static Var *byid(Workspace *w, int id)
{
    for (int k = 0; k < w->nv; k++) if (w->v[k].id == id) return &w->v[k];
    return NULL;
}
static Var *byname(Workspace *w, const char *name)
{
    for (int k = 0; k < w->nv; k++)
        if (!strcmp(w->v[k].name, name) || (*w->v[k].ref && !strcmp(w->v[k].ref, name))) return &w->v[k];
    return NULL;
}
static Var *setvar(Workspace *w, int id, const char *name, const char *ref, const char *desc, double rate, double *value)
{
    Var *v = byid(w, id);
    if (v) freevar(v);
    else {
        if (w->nv == w->cap) w->v = realloc(w->v, (w->cap = w->cap ? w->cap * 2 : 16) * sizeof(Var));
        v = &w->v[w->nv++];
    }
    v->id = id; v->name = strdup(name ? name : ""); v->ref = strdup(ref ? ref : ""); v->desc = strdup(desc ? desc : "");
    v->rate = rate; v->value = value;
    return v;
}
unsigned SetVariableDoubleInWorkspaceExEx(int i, int id, const char *name, const char *ref, const char *desc, double rate,
                                          double *value)
{
    WS(i);
    setvar(w, id, name, ref, desc, rate, value);
    return 0;
}
unsigned DeleteVariableDoubleFromWorkspace(int i, int id)
{
    WS(i);
    Var *v = byid(w, id);
    if (!v) return ERR(E_VARIABLE);
    freevar(v);
    *v = w->v[--w->nv];
    return 0;
}
unsigned ChangeDecimalSeparator(wch c)
{
    if (thousandsSep == c) thousandsSep = c == ',' ? '.' : ',';
    decimalSep = c;
    return 0;
}
unsigned ChangeThousandsSeparator(wch c)
{
    if (c == decimalSep) return ERR(E_THOUSANDS);
    thousandsSep = c;
    return 0;
}

/* ---- user functions and objects: registered and listed; their Windows libraries can't run here ---- */
static u32 addext(const wch *search, const wch *dll)
{
    if (!search) return ERR(E_PARAMETER);
    X = realloc(X, (NX + 1) * sizeof(Ext));
    X[NX++] = (Ext){dup8(search), dup8(dll), 0, 0, 1};
    return 0;
}
unsigned AddUserFunction(const wch *name, const wch *search, const wch *desc, const wch *dll, const wch *init,
                         const wch *deinit, const wch *exec)
{
    return addext(search, dll);
}
unsigned AddUserObject(const wch *name, const wch *search, const wch *desc, const wch *dll, const wch *create,
                       const wch *dispose, const wch *init, const wch *deinit, const wch *exec, const wch *reset)
{
    return addext(search, dll);
}
/* type 0: double init parameter, 16: operand, 16|0x8000: optional operand; data type 10 is FLOAT64 */
unsigned AddParameterToExternalOperator(int type, int dataType, double value)
{
    if (!NX) return ERR(E_PARAMETER);
    Ext *e = &X[NX - 1];
    if (e->npar >= 8) return ERR(E_TOO_MANY_OPERANDS);
    if (!(type & 0x8000)) e->min = e->npar + 1;
    if ((type & 0x7FFF) == 16 && dataType != 10) e->numerical = 0;
    e->npar++;
    return 0;
}
unsigned DeleteExternalOperations(void)
{
    for (int i = 0; i < NX; i++) { free(X[i].search); free(X[i].dll); }
    NX = 0;
    return 0;
}

/* ---- lexer ---- */
enum { T_END, T_NUM, T_VAR, T_ID, T_OP, T_LP, T_RP, T_SEP };
typedef struct { int type, pos, len, op; double num; } Tok;
static int isal(wch c) { return (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '_'; }
static int isdg(wch c) { return c >= '0' && c <= '9'; }
static locale_t cloc(void)
{
    static locale_t l;
    if (!l) l = newlocale(LC_ALL_MASK, "C", (locale_t)0);
    return l;
}
static u32 number(const wch *s, int *pi, double *v, int *epos)
{
    char b[128];
    int i = *pi, n = 0, frac = 0;
    for (;; i++) {
        if (n > 100) { *epos = *pi; return ERR(E_NUMBER); }
        if (isdg(s[i])) b[n++] = (char)s[i];
        else if (s[i] == decimalSep && !frac) { frac = 1; b[n++] = '.'; }
        else if (s[i] == thousandsSep) {
            if (frac || !(isdg(s[i + 1]) && isdg(s[i + 2]) && isdg(s[i + 3]) && !isdg(s[i + 4]))) { *epos = i; return ERR(E_THOUSANDS); }
        } else break;
    }
    if (s[i] == 'e' || s[i] == 'E') {
        b[n++] = 'e'; i++;
        if (s[i] == '+' || s[i] == '-') b[n++] = (char)s[i++];
        if (!isdg(s[i])) { *epos = *pi; return ERR(E_NUMBER); }
        while (isdg(s[i]) && n < 120) b[n++] = (char)s[i++];
    }
    if (s[i] == decimalSep || isal(s[i]) || isdg(s[i])) { *epos = *pi; return ERR(E_NUMBER); }
    b[n] = 0;
    *v = strtod_l(b, NULL, cloc());
    *pi = i;
    return 0;
}
static u32 lex(const wch *s, Tok *t, int *epos)
{
    int i = 0, n = 0, j, k;
    for (;;) {
        while (s[i] == ' ' || s[i] == '\t' || s[i] == '\r' || s[i] == '\n') i++;
        if (s[i] == '/' && s[i + 1] == '*') {
            for (j = i + 2; s[j] && !(s[j] == '*' && s[j + 1] == '/'); j++) {}
            if (!s[j]) { *epos = i; return ERR(E_COMMENT); }
            i = j + 2;
            continue;
        }
        Tok *tk = &t[n++];
        memset(tk, 0, sizeof *tk);
        tk->pos = i;
        if (!s[i]) return 0;
        if (s[i] == '(' || s[i] == ')' || s[i] == ';') { tk->type = s[i] == '(' ? T_LP : s[i] == ')' ? T_RP : T_SEP; i++; }
        else if (s[i] == '"') {
            for (j = i + 1; s[j] && s[j] != '"'; j++) {}
            if (!s[j]) { *epos = i; return ERR(E_PLAUSIBILITY); }
            tk->type = T_VAR; tk->len = j - i - 1; i = j + 1;
        } else if (s[i] == '\\') {
            for (j = i + 1; s[j] == '0' || s[j] == '1'; j++) tk->num = tk->num * 2 + (s[j] - '0');
            if (s[j] != '\\' || j == i + 1) { *epos = i; return ERR(E_NUMBER); }
            tk->type = T_NUM; i = j + 1;
        } else if (isdg(s[i]) || (s[i] == decimalSep && isdg(s[i + 1]))) {
            u32 e = number(s, &i, &tk->num, epos);
            if (e) return e;
            tk->type = T_NUM;
        } else if (isal(s[i])) {
            for (j = i; isal(s[j]) || isdg(s[j]); j++) {}
            tk->type = T_ID; tk->len = j - i;
            for (k = 0; k < COUNT_OF(INFIX); k++) if (kw(s + i, j - i, INFIX[k].name)) { tk->type = T_OP; tk->op = k; }
            i = j;
        } else {
            for (k = 0; k < COUNT_OF(INFIX) && !(!isal(INFIX[k].name[0]) &&
                 kw(s + i, (int)strlen(INFIX[k].name), INFIX[k].name)); k++) {}
            if (k == COUNT_OF(INFIX)) { *epos = i; return ERR(E_PLAUSIBILITY); }
            tk->type = T_OP; tk->op = k; i += (int)strlen(INFIX[k].name);
        }
    }
}

/* ---- parser: builds the element tree of a formula ---- */
typedef struct { Formula *f; Workspace *w; const wch *s; Tok *t; int i, opened, constant, add, nvars, *vars, epos; u32 err; } P;
static int fail(P *p, int code, int pos)
{
    if (!p->err) { p->err = ERR(code); p->epos = pos; }
    return -1;
}
static int node(P *p, int kind, int op, double val)
{
    Formula *f = p->f;
    if (f->n >= MAXNODES) return fail(p, E_ELEMENTS, p->t[p->i].pos);
    if (f->n == f->cap) f->nodes = realloc(f->nodes, (f->cap = f->cap ? f->cap * 2 : 16) * sizeof(Node));
    Node *n = &f->nodes[f->n];
    memset(n, 0, sizeof *n);
    n->kind = kind; n->op = op; n->val = val; n->var = -1;
    return f->n++;
}
static int stateful(int op)
{
    switch (op) {
    case O_PREV: case O_PREVN: case O_TIMER: case O_MIN: case O_MAX: case O_MEAN: case O_INT: case O_INT_ADD:
    case O_INT_UP: case O_DIFF: case O_TIME: case O_EDGE_POS: case O_EDGE_NEG: case O_TFF: case O_DFF: case O_MF:
    case O_COUNTER: case O_TIMEDIFF: case O_BW_HP: case O_BW_LP: case O_BW_BP: case O_BW_BS: return 1;
    }
    return 0;
}
/* the token after a complete operand is not one the grammar allows there */
static int bad(P *p)
{
    Tok *t = &p->t[p->i];
    int rp = p->t[p->i - 1].type == T_RP;
    switch (t->type) {
    case T_END: return fail(p, E_BRACKETS_OPEN, t->pos);
    case T_RP: return fail(p, p->opened ? E_BRACKETS_CLOSE : E_CLOSE_WITHOUT_OPEN, t->pos);
    case T_LP: return fail(p, rp ? E_OPEN_AFTER_CLOSE : E_OPEN_AFTER_OPERAND, t->pos);
    case T_SEP: return fail(p, E_PLAUSIBILITY, t->pos);
    default: return fail(p, rp ? E_OPERAND_AFTER_CLOSE : E_OPERAND_AFTER_OPERAND, t->pos);
    }
}
static int expr(P *p, int minprec);
static Var *variable(P *p, Tok *t)
{
    char name[1024];
    seg(p->s + t->pos + 1, t->len, name, sizeof name);
    Var *v = byname(p->w, name);
    if (!v && p->w->addUnknown && p->add) v = setvar(p->w, --p->w->autoId, name, "", "", 1, NULL);
    if (!v && !(p->w->addUnknown && !p->add)) fail(p, E_VARIABLE, t->pos);
    return v;
}
static int call(P *p, Tok *t)
{
    const wch *s = p->s + t->pos;
    int len = t->len, i, op = -1, min = 0, max = 0, ext = -1, n, a;
    static const char *internals[] = {"SYSTEMRATE", "SYSTEMTIME", "LOCALTIME"};
    p->i++;
    if (kw(s, len, "PI")) return node(p, K_CONST, 0, M_PI);
    for (i = 0; i < 3; i++)
        if (kw(s, len, internals[i])) { p->constant = 0; return node(p, K_INTERNAL, i + 1, 0); }
    if (kw(s, len, "SAMPLERATE") || kw(s, len, "SAMPLETIME")) {
        Tok *k = &p->t[p->i];
        if (k->type != T_LP) return fail(p, E_OPEN_NEEDED, k->pos);
        if (k[1].type != T_VAR) return fail(p, E_OPERAND_TYPE, k[1].pos);
        if (k[2].type != T_RP) return fail(p, E_OPERAND_COUNT, k[2].pos);
        p->i += 3;
        Var *v = variable(p, k + 1);
        if (!v) return p->err ? -1 : node(p, K_CONST, 0, NAN);
        return node(p, K_CONST, 0, kw(s, len, "SAMPLERATE") ? v->rate : 1 / v->rate);
    }
    for (i = 0; i < COUNT_OF(FUNCS) && op < 0; i++)
        if (kw(s, len, FUNCS[i].name)) { op = FUNCS[i].op; min = FUNCS[i].min; max = FUNCS[i].max; }
    if (op < 0) {
        char name[1024];
        seg(s, len, name, sizeof name);
        for (i = NX - 1; i >= 0 && ext < 0; i--) if (!strcasecmp(name, X[i].search)) ext = i;
        if (ext < 0) return fail(p, E_VARIABLE, t->pos); /* the wrapper's PARSE_FORMULA_ERROR_USER_FUNCTION_NOT_FOUND */
        op = O_EXTERNAL; min = X[ext].min; max = X[ext].npar;
    }
    if (p->t[p->i].type != T_LP) return fail(p, E_OPEN_NEEDED, p->t[p->i].pos);
    p->i++; p->opened++;
    if ((n = node(p, ext < 0 ? K_OP : X[ext].numerical ? K_EXT_NUMERICAL : K_EXT_GENERAL, op, 0)) < 0) return -1;
    p->f->nodes[n].var = ext;
    if (ext >= 0 || stateful(op)) p->constant = 0;
    if (p->t[p->i].type == T_RP) {
        if (min > 0) return fail(p, E_OPERAND_COUNT, p->t[p->i].pos);
        p->i++;
        return n;
    }
    for (;;) {
        if ((a = expr(p, 1)) < 0) return -1;
        Node *m = &p->f->nodes[n];
        m->ch[m->nch++] = a;
        Tok *k = &p->t[p->i];
        if (k->type == T_RP) {
            if (m->nch < min) return fail(p, E_OPERAND_COUNT, k->pos);
            p->i++;
            return n;
        }
        if (k->type != T_SEP) return bad(p);
        if (m->nch >= max) return fail(p, E_TOO_MANY_OPERANDS, k->pos);
        p->i++;
    }
}
static int unary(P *p, int op, int a)
{
    int n = a < 0 ? -1 : node(p, K_OP, op, 0);
    if (n >= 0) { p->f->nodes[n].ch[0] = a; p->f->nodes[n].nch = 1; }
    return n;
}
static int primary(P *p)
{
    Tok *t = &p->t[p->i];
    int prev = p->i ? p->t[p->i - 1].type : -1, n;
    switch (t->type) {
    case T_NUM: p->i++; return node(p, K_CONST, 0, t->num);
    case T_VAR: {
        p->i++;
        Var *v = variable(p, t);
        if (p->err || (n = node(p, K_VAR, 0, 0)) < 0) return -1;
        p->constant = 0;
        if (!v) return n;
        p->f->nodes[n].var = v->id;
        for (int k = 0; k < p->nvars; k++) if (p->vars[k] == v->id) return n;
        p->vars = realloc(p->vars, (p->nvars + 1) * sizeof(int));
        p->vars[p->nvars++] = v->id;
        return n;
    }
    case T_LP:
        p->i++; p->opened++;
        if (p->t[p->i].type == T_RP) return fail(p, E_EMPTY_BRACKETS, p->t[p->i].pos);
        if ((n = expr(p, 1)) < 0) return -1;
        if (p->t[p->i].type != T_RP) return bad(p);
        p->i++;
        return n;
    case T_ID: return call(p, t);
    case T_OP:
        if (INFIX[t->op].op == O_SUB) { p->i++; return unary(p, O_NEG, expr(p, 7)); }
        return fail(p, prev == T_OP ? E_OPERATOR_AFTER_OPERATOR : E_OPERATOR_AT_BEGIN, t->pos);
    case T_RP:
        return fail(p, prev < 0 ? E_START_WITH_CLOSE : prev == T_OP ? E_CLOSE_AFTER_OPERATOR : E_CLOSE_WRONG_POSITION, t->pos);
    default: return fail(p, E_OPERAND_MISSING, t->pos);
    }
}
static int expr(P *p, int minprec)
{
    int l = primary(p), r, n;
    while (l >= 0 && p->t[p->i].type == T_OP && INFIX[p->t[p->i].op].prec >= minprec) {
        int op = INFIX[p->t[p->i].op].op, prec = INFIX[p->t[p->i].op].prec;
        p->i++;
        if ((r = expr(p, op == O_POW ? prec : prec + 1)) < 0 || (n = node(p, K_OP, op, 0)) < 0) return -1;
        Node *m = &p->f->nodes[n];
        m->ch[0] = l; m->ch[1] = r; m->nch = 2;
        l = n;
    }
    return l;
}
static void freenodes(Formula *f)
{
    for (int i = 0; i < f->n; i++) free(f->nodes[i].buf);
    free(f->nodes);
    f->nodes = NULL; f->n = f->cap = 0; f->root = -1; f->k = 0;
}
/* parses s into f; ids/count (capacity in, count out) and isConst optional */
static u32 run(Formula *f, Workspace *w, const wch *s, int add, uint16_t *epos, uint16_t *count, int *ids, int *isConst)
{
    P p = {f, w, s, NULL, 0, 0, 1, add, 0, NULL, -1, 0};
    int len = 0;
    if (!s) return ERR(E_PARAMETER);
    while (s[len]) len++;
    freenodes(f);
    p.t = malloc((len + 2) * sizeof(Tok));
    if (!(p.err = lex(s, p.t, &p.epos))) {
        f->root = expr(&p, 1);
        if (!p.err && p.t[p.i].type != T_END) bad(&p);
    }
    if (!p.err && count) {
        if (p.nvars > *count) p.err = ERR(E_BUFFER_SIZE);
        else { memcpy(ids, p.vars, p.nvars * sizeof(int)); *count = (uint16_t)p.nvars; }
    }
    if (!p.err && isConst) *isConst = p.constant;
    if (p.err) { freenodes(f); if (epos) *epos = p.epos >= 0 ? (uint16_t)p.epos : 0xFFFF; }
    free(p.t); free(p.vars);
    return p.err;
}
unsigned ParseFormulaOfWorkspaceCheckConstant(int i, const wch *s, uint16_t *epos, uint16_t *count, int *ids, int *isConst)
{
    WS(i);
    Formula f = {i, -1};
    u32 r = run(&f, w, s, 0, epos, count, ids, isConst);
    freenodes(&f);
    return r;
}
unsigned ParseFormulaOfWorkspaceEx(int i, const wch *s, uint16_t *epos, uint16_t *count, int *ids)
{
    return ParseFormulaOfWorkspaceCheckConstant(i, s, epos, count, ids, NULL);
}
unsigned ParseFormulaOfWorkspace(int i, const wch *s, uint16_t *epos)
{
    return ParseFormulaOfWorkspaceCheckConstant(i, s, epos, NULL, NULL, NULL);
}
/* the formula with each quoted variable reference shown by the variable's name */
unsigned GetVisibleFormulaFromFormulaOfWorkspace(int i, const wch *s, char *out, unsigned max)
{
    WS(i);
    char buf[1024];
    unsigned j = 0;
    int a = 0, e;
    if (!s || !out || !max) return ERR(E_PARAMETER);
    for (out[0] = 0; s[a]; a = e) {
        e = a + 1 + (s[a] >= 0xD800 && s[a] < 0xDC00 && s[a + 1]);
        if (s[a] == '"') while (s[e] && s[e++] != '"') {}
        seg(s + a, e - a, buf, sizeof buf);
        if (s[a] == '"' && s[e - 1] == '"' && e - a > 1) {
            Var *v;
            buf[strlen(buf) - 1] = 0;
            if ((v = byname(w, buf + 1)) && !strcmp(v->ref, buf + 1)) snprintf(buf, sizeof buf, "\"%s\"", v->name);
            else buf[strlen(buf)] = '"';
        }
        if (j + strlen(buf) + 1 > max) return ERR(E_BUFFER_SIZE);
        strcpy(out + j, buf);
        j += strlen(buf);
    }
    return 0;
}

/* ---- formulas ---- */
unsigned AddFormula(int *index)
{
    Formula *f = calloc(1, sizeof *f);
    f->root = -1; f->ws = -1;
    if ((*index = claim((void **)F, MAXF, f)) < 0) { free(f); return ERR(E_ELEMENTS); }
    return 0;
}
#define FO(i) Formula *f = fml(i); if (!f) return ERR(E_PARAMETER)
unsigned DeleteFormula(int i) { FO(i); freenodes(f); free(f); F[i] = NULL; return 0; }
unsigned ParseFormula(int i, int wi, const wch *s, uint16_t *epos)
{
    FO(i);
    Workspace *w = wsp(wi);
    if (!w) return ERR(E_WORKSPACE);
    f->ws = wi;
    return run(f, w, s, 1, epos, NULL, NULL, NULL);
}
unsigned ResetFormula(int i)
{
    FO(i);
    for (int k = 0; k < f->n; k++) {
        Node *n = &f->nodes[k];
        free(n->buf);
        n->buf = NULL; n->k = 0;
        memset(n->st, 0, sizeof n->st);
    }
    f->k = 0;
    return 0;
}
unsigned PrepareFormula(int i)
{
    FO(i);
    return f->root < 0 ? ERR(E_OPERAND_MISSING) : ResetFormula(i);
}

typedef struct { Formula *f; Workspace *w; double now, dt; int ext; } C;
static int B(double v) { return v != 0 && v == v; }
static double localsec(void)
{
    struct timeval tv;
    struct tm tm;
    gettimeofday(&tv, NULL);
    localtime_r(&tv.tv_sec, &tm);
    return tm.tm_hour * 3600 + tm.tm_min * 60 + tm.tm_sec + tv.tv_usec / 1e6;
}
/* Butterworth sections (bilinear transform) of order N at fc for sample rate fs; z holds their state */
static double chain(double x, double *z, int N, double fc, double fs, int hp)
{
    double K = tan(M_PI * fc / fs), y;
    for (int k = 0; k < N / 2; k++, z += 2) {
        double Q = 1 / (2 * cos(M_PI * (N - 2 * k - 1) / (2.0 * N))), m = 1 / (1 + K / Q + K * K);
        double b0 = hp ? m : K * K * m, b1 = hp ? -2 * b0 : 2 * b0, a1 = 2 * (K * K - 1) * m, a2 = (1 - K / Q + K * K) * m;
        y = b0 * x + z[0]; z[0] = b1 * x - a1 * y + z[1]; z[1] = b0 * x - a2 * y; x = y;
    }
    if (N & 1) {
        double m = 1 / (1 + K), b0 = hp ? m : K * m, b1 = hp ? -m : b0;
        y = b0 * x + z[0]; z[0] = b1 * x - (K - 1) * m * y; x = y;
    }
    return x;
}
/* FILT_BW_xx(reset; x; order; f1[; f2]) in Hz at the workspace system rate */
static double filter(C *c, Node *n, const double *a)
{
    int N = a[2] < 1 ? 1 : a[2] > 8 ? 8 : (int)a[2];
    double fs = c->w->rate, lo = a[3], hi = n->nch > 4 ? a[4] : a[3];
    if (!n->buf) n->buf = calloc(n->nbuf = 32, sizeof(double));
    if (B(a[0])) memset(n->buf, 0, 32 * sizeof(double));
    if (isnan(a[1]) || !(lo > 0) || !(hi < fs / 2)) return NAN;
    switch (n->op) {
    case O_BW_LP: return chain(a[1], n->buf, N, lo, fs, 0);
    case O_BW_HP: return chain(a[1], n->buf, N, lo, fs, 1);
    case O_BW_BP: return chain(chain(a[1], n->buf, N, lo, fs, 1), n->buf + 16, N, hi, fs, 0);
    default: return chain(a[1], n->buf, N, lo, fs, 0) + chain(a[1], n->buf + 16, N, hi, fs, 1);
    }
}
static double apply(C *c, Node *n, const double *a)
{
    double x = a[0], y = a[1], *s = n->st, r;
    int first = n->k++ == 0, edge;
    long long m;
    if (!stateful(n->op) && n->op != O_VALID && n->op != O_IS_NOVALUE && n->op != O_IF)
        for (int k = 0; k < n->nch; k++) if (isnan(a[k])) return NAN;
    switch (n->op) {
    case O_ADD: return x + y; case O_SUB: return x - y; case O_MUL: return x * y; case O_DIV: return x / y;
    case O_POW: return pow(x, y); case O_MOD: return fmod(x, y); case O_ABS: return fabs(x);
    case O_SIGN: return (x > 0) - (x < 0); case O_NEG: return -x; case O_EQ: return x == y; case O_NE: return x != y;
    case O_LT: return x < y; case O_LE: return x <= y; case O_GT: return x > y; case O_GE: return x >= y;
    case O_AND: return x != 0 && y != 0; case O_OR: return x != 0 || y != 0; case O_XOR: return (x != 0) != (y != 0);
    case O_NOT: return x == 0; case O_SHL: return (double)((long long)x << ((int)y & 63));
    case O_SHR: return (double)((long long)x >> ((int)y & 63));
    case O_ANDB: return (double)((long long)x & (long long)y); case O_ORB: return (double)((long long)x | (long long)y);
    case O_XORB: return (double)((long long)x ^ (long long)y); case O_NOTB: return (double)~(long long)x;
    case O_TESTBIT: return ((long long)x >> ((int)y & 63)) & 1;
    case O_TESTMASK: m = (long long)y; return ((long long)x & m) == m;
    case O_TESTMASKS: m = (long long)x; return ((long long)y & m) == m; case O_SIN: return sin(x);
    case O_COS: return cos(x); case O_TAN: return tan(x); case O_SINH: return sinh(x); case O_COSH: return cosh(x);
    case O_TANH: return tanh(x); case O_ASIN: return asin(x); case O_ACOS: return acos(x); case O_ATAN: return atan(x);
    case O_EXP: return exp(x); case O_LOG: return log10(x); case O_LN: return log(x); case O_SQRT: return sqrt(x);
    case O_FLOOR: return floor(x); case O_CEIL: return ceil(x); case O_ROUND: return round(x);
    case O_IF: return isnan(x) ? NAN : x != 0 ? y : a[2]; case O_MINOR: return x < y ? x : y;
    case O_MAJOR: return x > y ? x : y; case O_LIN: return a[2] + (x - a[1]) * (a[4] - a[2]) / (a[3] - a[1]);
    case O_ANGLE: return atan2(y, x); case O_RADIUS: return hypot(x, y); case O_VALID: return !isnan(x);
    case O_IS_NOVALUE: return isnan(x); case O_SECOND: return fmod(floor(x), 60);
    case O_MINUTE: return fmod(floor(x / 60), 60); case O_HOUR: return fmod(floor(x / 3600), 24);
    /* operators that keep state per formula element until the formula is reset */
    case O_PREV: r = first ? NAN : s[0]; s[0] = x; return r;
    case O_PREVN:
        if (!n->buf) {
            n->nbuf = y >= 1 && y <= 100000 ? (int)y : 1;
            n->buf = malloc(n->nbuf * sizeof(double));
            for (int k = 0; k < n->nbuf; k++) n->buf[k] = NAN;
        }
        r = n->buf[(n->k - 1) % n->nbuf]; n->buf[(n->k - 1) % n->nbuf] = x;
        return r;
    case O_MIN: case O_MAX:
        if (!isnan(x) && (!s[1] || (n->op == O_MIN ? x < s[0] : x > s[0]))) { s[0] = x; s[1] = 1; }
        return s[1] ? s[0] : NAN;
    case O_MEAN: if (!isnan(x)) { s[0] += x; s[1]++; } return s[1] ? s[0] / s[1] : NAN;
    case O_INT: case O_INT_ADD: case O_INT_UP: /* trapezoid sum; INT and INT_UP restart when system time is 0 */
        if (n->op == O_INT_UP && x < 0) x = 0;
        if (first || (c->now == 0 && n->op != O_INT_ADD)) s[0] = 0;
        else if (!isnan(x) && !isnan(s[1])) s[0] += (x + s[1]) / 2 * c->dt;
        s[1] = x;
        return s[0];
    case O_DIFF: r = first || c->dt <= 0 ? NAN : (x - s[0]) / c->dt; s[0] = x; return r;
    case O_TIME: if (first) s[0] = c->now; return c->now - s[0];
    case O_TIMER: s[0] = B(y) ? 0 : s[0] + B(x) * c->dt; return s[0];
    case O_EDGE_POS: r = !first && !B(s[0]) && B(x); s[0] = x; return r;
    case O_EDGE_NEG: r = !first && B(s[0]) && x == 0; s[0] = x; return r;
    case O_TFF: if (!first && B(x) != B(s[0])) s[1] = !s[1]; s[0] = x; return s[1];
    case O_DFF: if (B(y)) s[0] = 0; else if (B(x)) s[0] = 1; return s[0];
    case O_MF: /* MF(trigger[; seconds]): high from a rising edge for the given time */
        edge = !first && B(x) && !B(s[0]);
        s[0] = x;
        if (edge && !s[2]) { s[1] = c->now; s[2] = 1; }
        if (s[2] && c->now - s[1] > (n->nch > 1 ? y : 0)) s[2] = 0;
        return s[2];
    case O_COUNTER: /* COUNT(clock; reset): rising edges of clock, 16 bit */
        edge = !first && B(x) && !B(s[0]);
        s[0] = x;
        if (B(y)) s[1] = 0; else if (edge) s[1] = fmod(s[1] + 1, 65536);
        return s[1];
    case O_TIMEDIFF: /* TIMEDIFF(x; reset): time since x became high, 0 while low */
        if (first || B(x) != B(s[0]) || B(y)) s[1] = c->now;
        s[0] = x;
        return B(x) ? c->now - s[1] : 0;
    default: return filter(c, n, a);
    }
}
static double eval(C *c, int i)
{
    Node *n = &c->f->nodes[i];
    double a[8] = {0}, r;
    switch (n->kind) {
    case K_CONST: return n->val;
    case K_INTERNAL: return n->op == 1 ? c->w->rate : n->op == 2 ? c->now : localsec();
    case K_VAR: {
        Var *v = byid(c->w, n->var);
        r = v && v->value ? *v->value : NAN;
        return r == c->w->noValue ? NAN : r;
    }
    }
    for (int k = 0; k < n->nch; k++) a[k] = eval(c, n->ch[k]);
    if (n->kind != K_OP) { c->ext = 1; return NAN; }
    r = apply(c, n, a);
    return isfinite(r) ? r : NAN;
}
unsigned CalculateFormula(int i, double *value)
{
    FO(i);
    Workspace *w = wsp(f->ws);
    if (!w) return ERR(E_WORKSPACE);
    if (f->root < 0) { *value = w->noValue; return ERR(E_OPERAND_MISSING); }
    C c = {f, w, isnan(w->ts) ? f->k / w->rate : w->ts, 0, 0};
    c.dt = f->k && c.now > f->tprev ? c.now - f->tprev : 0;
    double r = eval(&c, f->root);
    f->k++; f->tprev = c.now;
    *value = isnan(r) || c.ext ? w->noValue : r;
    return c.ext ? ERR(E_NOT_AVAILABLE) : 0;
}

/* ---- the parse tree, read back by element index ---- */
#define EL(fi, ei) FO(fi); if ((ei) < 0 || (ei) >= f->n) return ERR(E_PARAMETER); Node *n = &f->nodes[ei]
unsigned GetStartElementOfFormula(int i, int *e) { FO(i); *e = f->root; return f->root < 0 ? ERR(E_OPERAND_MISSING) : 0; }
unsigned GetElementCountOfFormulaElement(int i, int e, int *count) { EL(i, e); *count = n->nch; return 0; }
unsigned GetElementIndexOfFormulaElement(int i, int e, int k, int *child)
{
    EL(i, e);
    if (k < 0 || k >= n->nch) return ERR(E_PARAMETER);
    *child = n->ch[k];
    return 0;
}
unsigned GetElementTypeOfFormula(int i, int e, int *type) { EL(i, e); *type = n->kind; return 0; }
unsigned GetConstantDoubleOfFormula(int i, int e, double *v)
{
    EL(i, e);
    if (n->kind != K_CONST) return ERR(E_OPERAND_TYPE);
    *v = n->val;
    return 0;
}
unsigned GetInternalDoubleOfFormula(int i, int e, int *type)
{
    EL(i, e);
    if (n->kind != K_INTERNAL) return ERR(E_OPERAND_TYPE);
    *type = n->op;
    return 0;
}
unsigned GetOperatorOfFormula(int i, int e, int *type)
{
    EL(i, e);
    if (n->kind != K_OP) return ERR(E_OPERAND_TYPE);
    *type = n->op;
    return 0;
}
unsigned GetVariableDoubleOfFormulaWithName(int i, int e, int *id, double *rate, char *name, unsigned max)
{
    EL(i, e);
    Workspace *w = wsp(f->ws);
    Var *v = w && n->kind == K_VAR ? byid(w, n->var) : NULL;
    if (!v) return ERR(E_VARIABLE);
    *id = v->id; *rate = v->rate;
    return name ? put(name, max, v->name) : 0;
}
unsigned GetVariableDoubleOfFormula(int i, int e, int *id, double *rate)
{
    return GetVariableDoubleOfFormulaWithName(i, e, id, rate, NULL, 0);
}
unsigned GetExternalOperatorOfFormula(int i, int e, char *function, char *dll, unsigned max)
{
    EL(i, e);
    if (n->kind != K_EXT_GENERAL && n->kind != K_EXT_NUMERICAL) return ERR(E_OPERAND_TYPE);
    if (n->var >= NX) return ERR(E_NOT_AVAILABLE);
    u32 r = put(function, max, X[n->var].search);
    return r ? r : put(dll, max, X[n->var].dll);
}
