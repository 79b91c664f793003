/* Stand-in for the game's native XMLLogic library (libXMLLogic.so), built by
 * the build and called from C# through P/Invoke. Parsing is done by libxml2.
 * Two cursors walk element nodes only: a "pair" cursor (current node + current
 * child) and a single cursor. Results go into a caller buffer of 1024 bytes. */
#include <string.h>
#include <libxml/parser.h>
#include <libxml/tree.h>

#define RESULT_MAX 1023

static xmlDocPtr doc;
static xmlNodePtr node, child; /* pair cursor */
static xmlNodePtr cur;         /* single cursor */

static int put(const xmlChar *s, unsigned char *result)
{
    size_t len = s ? strlen((const char *)s) : 0;
    if (len > RESULT_MAX) len = RESULT_MAX;
    memcpy(result, s, len);
    return (int)len;
}

static xmlNodePtr parentElem(xmlNodePtr n)
{
    return n && n->parent && n->parent->type == XML_ELEMENT_NODE ? n->parent : NULL;
}

static int attr(xmlNodePtr n, const unsigned char *name, int length, unsigned char *result)
{
    if (!n || length < 0) return 0;
    xmlChar *key = xmlStrndup(name, length);
    xmlChar *val = xmlGetProp(n, key);
    int len = val ? put(val, result) : 0;
    xmlFree(val);
    xmlFree(key);
    return len;
}

int initXML(const unsigned char *xml, int length)
{
    if (doc) xmlFreeDoc(doc);
    doc = xmlReadMemory((const char *)xml, length, NULL, NULL, 0);
    node = cur = doc ? xmlDocGetRootElement(doc) : NULL;
    child = xmlFirstElementChild(node);
    return node != NULL;
}

void goToRoot(void)
{
    node = doc ? xmlDocGetRootElement(doc) : NULL;
    child = xmlFirstElementChild(node);
}

int getChildName(unsigned char *result)
{
    return child ? put(child->name, result) : 0;
}

int getValue(const unsigned char *name, int length, unsigned char *result)
{
    return attr(child, name, length, result);
}

int goToNextChild(void)
{
    xmlNodePtr n = child ? xmlNextElementSibling(child) : NULL;
    if (!n) return 0;
    child = n;
    return 1;
}

int desciende(void)
{
    xmlNodePtr n = xmlFirstElementChild(cur);
    if (!n) return 0;
    cur = n;
    return 1;
}

int avanza(void)
{
    xmlNodePtr n = cur ? xmlNextElementSibling(cur) : NULL;
    if (!n) return 0;
    cur = n;
    return 1;
}

int asciende(void)
{
    xmlNodePtr p = parentElem(cur);
    if (!p) return 0;
    cur = p;
    return 1;
}

int getValor(const unsigned char *name, int length, unsigned char *result)
{
    return attr(cur, name, length, result);
}
