namespace ElreNexStoryFlow
{
}
