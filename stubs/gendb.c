/*
 * Stand-in for the pattern-design CAD host's gendb library (not the host itself): the stand-in
 * reads its store on disk at every call and keeps no name cache, so a refresh always succeeds.
 */
void gendb_RefreshSQLDrives(void)
{
}

int gendb_RefreshNameCache(char deviceID)
{
    (void)deviceID;
    return 0;
}
