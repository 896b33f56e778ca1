# Part of the engine stand-in (see zenlavo_engine.c). Reads Zenlavo.AsyncApi.Messages/proto/messages.proto and
# writes a C header with the schema numbers the stand-in needs, so it never hard-codes them:
#   ENUM_<Message>_<Enum>_<Value>  the number of an enum value (aliases included)
#   FIELD_<Message>_<field>        the number of a message field (nested: FIELD_<Outer>_<Inner>_<field>)
BEGIN { depth = 0; print "/* generated from messages.proto by schema.awk; do not edit */" }
{ sub(/\/\/.*/, "") }
/^[ \t]*(message|enum|oneof)[ \t]+[A-Za-z0-9_]+[ \t]*\{/ {
    kind[depth] = $1; name[depth] = $2; sub(/\{.*/, "", name[depth]); depth++; next
}
/^[ \t]*\}/ { if (depth > 0) depth--; next }
/=[ \t]*-?[0-9]+[ \t]*(\[.*\])?[ \t]*;/ {
    if (depth == 0) next
    line = $0; sub(/[ \t]*(\[.*\])?[ \t]*;.*/, "", line)
    n = split(line, parts, /[ \t]*=[ \t]*/); number = parts[2]
    m = split(parts[1], words, /[ \t]+/); id = words[m]
    if (id == "option" || id == "reserved") next
    path = ""
    for (i = 0; i < depth; i++) if (kind[i] != "oneof") path = path name[i] "_"
    prefix = (kind[depth - 1] == "enum") ? "ENUM_" : "FIELD_"
    key = prefix path id
    if (!(key in seen)) { seen[key] = 1; printf "#define %s %s\n", key, number }
}
