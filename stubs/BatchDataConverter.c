/*
 * Stand-in for the pattern-design CAD host's BatchDataConverter library (not the host itself):
 * the stand-in runs no batch conversion, so there is nothing to cancel.
 */
void DoCancel(void)
{
}
