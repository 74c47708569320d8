namespace Ipe300Communication
{
}
