// Five files import this namespace and use nothing of it; declaring it lets them build.
namespace Cytetra { }
