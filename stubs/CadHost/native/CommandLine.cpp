// Stand-in for the CAD host's command line (part of CwWiseObject.dll, see CadHostNative.h): the answers typed at it for
// the commands' prompts. No user sits at the stand-in host, but its command line may be given the answers in advance
// (ncad --input "<answer>;<answer>;..."), as a script typed into a CAD: each prompt for a point, an angle, the placing
// of an object or a contour's points takes the next answer, echoes "console: <prompt> <answer>" as the CAD does, and
// reads it as the CAD reads typed text: a point as "x,y[,z]" (z 0 when left out), an angle as a number of degrees
// (or a point, which gives the direction to it from the prompt's base point), an empty answer as Enter. With no
// answer left, the prompt shows and ends cancelled (Esc), as with no user at all. What is typed is all there is:
// nothing is answered that was not typed. A command may put text on the command line's queue to run after it
// (IAcadCmdService.SendStringToExecute): once it ends, the host's command loop takes the queued lines in order, each
// line a command at the command prompt; the prompts of a command started so take the queued lines after it first, as
// text typed ahead, as a CAD's input buffer gives them.
#include "CadHostNative.h"
#include <cmath>
#include <cstdio>
#include <deque>
#include <locale>
#include <sstream>
#include <vector>

namespace
{
    std::deque<std::u16string> answers;
    // The lines sent by the command that runs (they wait until it ends), and those of ended commands, queued.
    std::deque<std::u16string> sent, queued;

    void Print(const std::u16string& line)
    {
        std::printf("console: %s\n", ToUtf8(line).c_str());
        std::fflush(stdout);
    }

    // One number as typed (a dot for the decimals, whatever the process's locale).
    bool Number(const std::string& text, double* value)
    {
        std::istringstream stream(text);
        stream.imbue(std::locale::classic());
        stream >> *value;
        if (stream.fail()) return false;
        stream >> std::ws;
        return stream.eof();
    }

    // "x,y" or "x,y,z".
    bool ParsePoint(const std::u16string& answer, Point3d* pos)
    {
        std::vector<std::string> parts(1);
        for (char c : ToUtf8(answer))
        {
            if (c == ',') parts.emplace_back();
            else parts.back().push_back(c);
        }
        if (parts.size() < 2 || parts.size() > 3) return false;
        double values[3] = { 0, 0, 0 };
        for (std::size_t i = 0; i < parts.size(); ++i)
        {
            if (!Number(parts[i], &values[i])) return false;
        }
        *pos = Point3d{ values[0], values[1], values[2] };
        return true;
    }
}

// The answers typed at the command line, separated by ';' (an empty one is Enter), in the order the prompts take them.
CW_EXPORT void CadHost_typeAnswers(const wchar16* typed)
{
    std::u16string text = FromWide(typed);
    std::size_t start = 0;
    for (std::size_t end; (end = text.find(u';', start)) != std::u16string::npos; start = end + 1)
    {
        answers.push_back(text.substr(start, end - start));
    }
    answers.push_back(text.substr(start));
}

CW_EXPORT int CadHost_getAnswersLeft() { return static_cast<int>(answers.size()); }

CW_EXPORT void CommandLine_Send(const wchar16* text)
{
    std::u16string lines = FromWide(text);
    std::size_t start = 0;
    for (std::size_t end; (end = lines.find(u'\n', start)) != std::u16string::npos; start = end + 1)
    {
        sent.push_back(lines.substr(start, end - start));
    }
    if (start < lines.size()) sent.push_back(lines.substr(start));
}

// The host's command loop, after a command ends: the next queued line that names a command (null for none left), after
// the lines the ended command sent. An empty line at the command prompt runs nothing.
CW_EXPORT const wchar16* CadHost_nextQueuedCommand()
{
    static std::u16string line;
    queued.insert(queued.end(), sent.begin(), sent.end());
    sent.clear();
    while (!queued.empty())
    {
        line = queued.front();
        queued.pop_front();
        if (!line.empty()) return line.c_str();
    }
    return nullptr;
}

// A prompt at the command line: the next answer (a queued line first), echoed after the prompt; with none left the
// prompt shows alone and the prompt ends cancelled (false).
CW_EXPORT bool CommandLine_Ask(const wchar16* prompt, std::u16string* answer)
{
    std::u16string text = FromWide(prompt);
    auto& typed = queued.empty() ? answers : queued;
    if (typed.empty())
    {
        Print(text);
        return false;
    }

    *answer = typed.front();
    typed.pop_front();
    Print(text + u" " + *answer);
    return true;
}

// A point: sOK with the point typed, eNone for Enter, eUserCancel with no answer left. Text that is no point is
// refused as the CAD refuses it, and the prompt asks again.
CW_EXPORT ErrCode CommandLine_GetPoint(const wchar16* prompt, Point3d* pos)
{
    std::u16string answer;
    while (CommandLine_Ask(prompt, &answer))
    {
        if (answer.empty()) return eNone;
        if (ParsePoint(answer, pos)) return sOK;
        Print(u"Invalid point.");
    }
    return eUserCancel;
}

// An angle in radians from a number of degrees typed, or the direction from the base point to a point typed (no base
// point: from the origin); eNone for Enter, eUserCancel with no answer left.
CW_EXPORT ErrCode CommandLine_GetAngle(const wchar16* prompt, const Point3d* base, double* angle)
{
    std::u16string answer;
    while (CommandLine_Ask(prompt, &answer))
    {
        if (answer.empty()) return eNone;
        double degrees;
        Point3d to;
        if (Number(ToUtf8(answer), &degrees))
        {
            *angle = degrees * M_PI / 180;
            return sOK;
        }
        if (ParsePoint(answer, &to))
        {
            Point3d from = base != nullptr ? *base : Point3d{};
            *angle = std::atan2(to.y - from.y, to.x - from.x);
            return sOK;
        }
        Print(u"Requires a number or a point.");
    }
    return eUserCancel;
}

// An object picked by a point typed (CommandLine_GetPoint): the drawing's live object there (Drawing_At: an element
// whose insertion point it is, within the pick box's half size, or a contour that contains it). With no object
// there the CAD says so and asks again. sOK with the object, eNone for Enter, eUserCancel with no answer left.
CW_EXPORT ErrCode CommandLine_PickObject(const wchar16* prompt, DrawingObject** object)
{
    const double pickBox = 1.0;
    Point3d point;
    ErrCode result;
    while ((result = CommandLine_GetPoint(prompt, &point)) == sOK)
    {
        *object = Drawing_At(&point, pickBox);
        if (*object != nullptr) return sOK;
        Print(u"No object found.");
    }
    *object = nullptr;
    return result;
}
