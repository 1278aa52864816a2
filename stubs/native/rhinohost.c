/* Stand-in for the CAD host's native library (not rebuilt here): the three calls that
   RhinoWindows.Interop.UnsafeNativeMethods imports. Strings cross as UTF-16, as those imports marshal
   them; a StringWrapper's buffer holds STRING_WRAPPER_CAPACITY characters with the terminating zero. */
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define STRING_WRAPPER_CAPACITY 1024 /* Rhino.Runtime.InteropWrappers.StringWrapper.Capacity */
#define REGISTRY_ROOT "Software\\TelteRa\\Rhinoceros\\7.0" /* RhinoBuildConstants.RegistryRoot */

/* Converts inLength bytes between the two encodings; returns the bytes written to out. */
static size_t convert(const char *to, const char *from, const void *in, size_t inLength, void *out, size_t outLength)
{
  iconv_t cd = iconv_open(to, from);
  char *src = (char *)in, *dst = out;
  iconv(cd, &src, &inLength, &dst, &outLength);
  iconv_close(cd);
  return dst - (char *)out;
}

/* Writes UTF-8 text into a StringWrapper's buffer, cut to what fits. */
static void set_string(uint16_t *buffer, const char *text)
{
  size_t written = convert("UTF-16LE", "UTF-8", text, strlen(text), buffer, (STRING_WRAPPER_CAPACITY - 1) * 2);
  buffer[written / 2] = 0;
}

/* Echoes the script as the host's command line would; says whether there was a script. */
int RHC_RhRunRhinoScript(const uint16_t *script)
{
  size_t length = 0;
  while (script && script[length])
    length++;
  if (length == 0)
    return 0;
  char text[4 * STRING_WRAPPER_CAPACITY];
  text[convert("UTF-8", "UTF-16LE", script, length * 2, text, sizeof text - 1)] = 0;
  printf("%s\n", text);
  fflush(stdout);
  return 1;
}

void CRhinoApp_GetRhinoPlugInsRegistryPath(int fullPath, uint16_t *buffer)
{
  set_string(buffer, fullPath ? "HKEY_CURRENT_USER\\" REGISTRY_ROOT "\\Plug-Ins" : REGISTRY_ROOT "\\Plug-Ins");
}

/* The folder is named for the language in LANG, e.g. en_US.UTF-8 gives en-US; en-US without one. */
void CRhinoFileUtilities_GetRhinoRoamingProfileCurrentLanguageFolder(uint16_t *buffer)
{
  const char *lang = getenv("LANG") ? getenv("LANG") : "", *home = getenv("HOME");
  char language[64], path[2 * STRING_WRAPPER_CAPACITY];
  size_t i = 0;
  for (; lang[i] && lang[i] != '.' && lang[i] != '@' && i < sizeof language - 1; i++)
    language[i] = lang[i] == '_' ? '-' : lang[i];
  language[i] = 0;
  if (i == 0 || strcmp(language, "C") == 0 || strcmp(language, "POSIX") == 0)
    strcpy(language, "en-US");
  snprintf(path, sizeof path, "%s/.config/TelteRa/Rhinoceros/7.0/Localization/%s", home ? home : "", language);
  set_string(buffer, path);
}
