// The platform's settings are written as "GLOBAL.CONFIG" / "GLOBAL.gUsuario" from AuditaNET.Classes.
global using GLOBAL = LORVAVEX.PROCNASA.GLOBAL;
