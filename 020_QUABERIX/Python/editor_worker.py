# Editor worker of the Python code editor: reads one request a line from standard input
# (Base64 of {"service": ..., "data": ...}) and writes one JSON reply a line
# ({"code": 0 on success, "exception": ..., "data": ...}) until standard input closes.
import ast
import base64
import builtins
import importlib
import json
import keyword
import re
import sys
import traceback

try:
    import jedi
except ImportError:
    jedi = None


def _script(req):
    return jedi.Script(req.get("source", ""), path=req.get("path") or None)


def _names(source):
    """Names the source binds: imports, definitions, assignments and parameters."""
    try:
        tree = ast.parse(source)
    except SyntaxError:
        return {n: "variable" for n in re.findall(r"\b([A-Za-z_]\w*)\s*=", source)}
    found = {}
    for node in ast.walk(tree):
        if isinstance(node, (ast.FunctionDef, ast.AsyncFunctionDef)):
            found[node.name] = "function"
        elif isinstance(node, ast.ClassDef):
            found[node.name] = "class"
        elif isinstance(node, (ast.Import, ast.ImportFrom)):
            for alias in node.names:
                found[(alias.asname or alias.name).split(".")[0]] = "module"
        elif isinstance(node, ast.Name) and isinstance(node.ctx, ast.Store):
            found.setdefault(node.id, "variable")
        elif isinstance(node, ast.arg):
            found.setdefault(node.arg, "param")
    return found


def _module_of(source, name):
    """The module a name is imported as in the source, or None."""
    for m in re.finditer(r"^\s*import\s+([\w.]+)(?:\s+as\s+(\w+))?", source, re.M):
        if (m.group(2) or m.group(1)) == name:
            return m.group(1)
    return None


def completions(req):
    source, line, column = req.get("source", ""), req["line"], req["column"]
    if jedi is not None:
        items = [{"text": c.name, "type": c.type, "description": c.description, "rightLabel": ""}
                 for c in _script(req).complete(line + 1, column)]
        return {"id": req.get("id", 0), "results": items}
    lines = source.split("\n")
    prefix_text = lines[line][:column] if line < len(lines) else ""
    m = re.search(r"(?:([A-Za-z_][\w.]*)\.)?([A-Za-z_]\w*)?$", prefix_text)
    owner, prefix = m.group(1), m.group(2) or ""
    if owner:
        module = _module_of(source, owner)
        try:
            candidates = {n: "builtin" for n in dir(importlib.import_module(module))} if module else {}
        except ImportError:
            candidates = {}
    else:
        candidates = {k: "keyword" for k in keyword.kwlist}
        candidates.update({b: "builtin" for b in dir(builtins) if not b.startswith("_")})
        candidates.update(_names(source))
    items = [{"text": n, "type": t, "description": n, "rightLabel": ""}
             for n, t in sorted(candidates.items()) if n.startswith(prefix) and not n.startswith("__")]
    return {"id": req.get("id", 0), "results": items}


def definition(req):
    source, line, column = req.get("source", ""), req["line"], req["column"]
    if jedi is not None:
        for d in _script(req).goto(line + 1, column):
            return {"full_name": d.full_name or d.name, "line": d.line - 1, "column": d.column}
        return None
    lines = source.split("\n")
    text = lines[line] if line < len(lines) else ""
    m = re.search(r"[A-Za-z_]\w*$", text[:column])
    name = (m.group(0) if m else "") + re.match(r"\w*", text[column:]).group(0)
    for number, candidate in enumerate(lines):
        d = re.match(r"\s*(?:def|class)\s+(%s)\b|\s*(%s)\s*=[^=]" % (name, name), candidate)
        if name and d:
            return {"full_name": name, "line": number, "column": d.start(1) if d.group(1) else d.start(2)}
    return None


def diagnose(source):
    """Syntax errors in the form the editor reads: the module name, then one dict text a message."""
    messages = ["module"]
    try:
        compile(source, "<module>", "exec")
    except SyntaxError as e:
        msg = (e.msg or "invalid syntax").replace("'", "`").replace('"', "`")
        messages.append(str({"path": "", "line": e.lineno or 1, "column": (e.offset or 1) - 1,
                             "msg_id": "E0001", "symbol": "syntax-error", "obj": "", "msg": msg}))
    return base64.b64encode(json.dumps(messages).encode("utf-8")).decode("ascii")


def handle(request):
    service, data = request.get("service"), request.get("data")
    if service == "completions":
        return json.dumps(completions(json.loads(data)))
    if service == "definition":
        return json.dumps(definition(json.loads(data)))
    if service == "PythonDiagnoseRequest":
        return diagnose(data or "")
    raise ValueError("unknown service: %s" % service)


def main():
    for raw in sys.stdin:
        try:
            request = json.loads(base64.b64decode(raw.strip()).decode("utf-8"))
            reply = {"code": 0, "exception": "", "data": handle(request)}
        except Exception:
            reply = {"code": -1, "exception": traceback.format_exc(), "data": ""}
        sys.stdout.write(json.dumps(reply) + "\n")
        sys.stdout.flush()


if __name__ == "__main__":
    main()
