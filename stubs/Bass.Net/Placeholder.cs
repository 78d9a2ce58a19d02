namespace Un4seen.Bass { public static class Placeholder { } }
