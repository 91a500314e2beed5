public enum PlateState { Active, Inactive, Shaking }
