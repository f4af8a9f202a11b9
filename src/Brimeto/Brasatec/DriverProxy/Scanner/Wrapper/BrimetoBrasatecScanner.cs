/*
 * Declares an empty scanner class whose public constructor does nothing.
 */
namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {
public class BrimetoBrasatecScanner {
  public BrimetoBrasatecScanner() {
  }
}

}
