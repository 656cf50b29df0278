// Five files import the namespace Data (using Data;); none of its types is used any more.
namespace Data
{
}
